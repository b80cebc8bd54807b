namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class UpdatePrecisionGrupoIIAGrupoIII : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdatePrecisionGrupoIIAGrupoIII));
        
        string IMigrationMetadata.Id
        {
            get { return "201701181613331_UpdatePrecisionGrupoIIAGrupoIII"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AlterColumn("dbo.BaseCotizacions", "GrupoIIA", c => c.Decimal(precision: 18, scale: 6));
            AlterColumn("dbo.BaseCotizacions", "GrupoIII", c => c.Decimal(precision: 18, scale: 6));
            Sql("DELETE dbo.PorcentajeIRPFPorNumeroHijos WHERE ID IN (SELECT A.ID from dbo.PorcentajeIRPFPorNumeroHijos A, dbo.LineaPorcentajeIRPFs B, dbo.PorcentajeIRPFs C WHERE A.LineaPorcentajeIrpf_Id = B.Id AND B.PorcentajeIrpf_Id = C.Id AND C.Anyo <= 2013);");
            Sql("DELETE dbo.LineaPorcentajeIRPFs WHERE ID IN (SELECT B.ID from dbo.LineaPorcentajeIRPFs B, dbo.PorcentajeIRPFs C WHERE B.PorcentajeIrpf_Id = C.Id AND C.Anyo <= 2013)");
            Sql("DELETE dbo.PorcentajeIRPFs WHERE Anyo <= 2013");
        }
        
        public override void Down()
        {
            AlterColumn("dbo.BaseCotizacions", "GrupoIII", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.BaseCotizacions", "GrupoIIA", c => c.Decimal(precision: 18, scale: 4));
        }
    }
}
