namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Variaciones_PeriodoIT_Bases_BCC_BCP_Nullable1 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Variaciones_PeriodoIT_Bases_BCC_BCP_Nullable1));
        
        string IMigrationMetadata.Id
        {
            get { return "201603171809242_Variaciones_PeriodoIT_Bases_BCC_BCP_Nullable1"; }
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
            AlterColumn("dbo.VariacionesPeridoIT", "BaseCotizacionContingenciasComunes", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "BaseCotizacioncontingenciasGenerales", c => c.Decimal(precision: 18, scale: 4));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.VariacionesPeridoIT", "BaseCotizacionContingenciasComunes", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "BaseCotizacioncontingenciasGenerales", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
    }
}
