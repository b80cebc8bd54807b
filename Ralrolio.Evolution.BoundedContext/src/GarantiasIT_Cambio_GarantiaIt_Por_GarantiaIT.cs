namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class GarantiasIT_Cambio_GarantiaIt_Por_GarantiaIT : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(GarantiasIT_Cambio_GarantiaIt_Por_GarantiaIT));
        
        string IMigrationMetadata.Id
        {
            get { return "201603171934570_GarantiasIT_Cambio_GarantiaIt_Por_GarantiaIT"; }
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
            DropIndex("dbo.LineaGarantiaIts", new[] { "GarantiaIt_Id" });
            CreateIndex("dbo.LineaGarantiaIts", "GarantiaIT_Id");
        }
        
        public override void Down()
        {
            DropIndex("dbo.LineaGarantiaIts", new[] { "GarantiaIT_Id" });
            CreateIndex("dbo.LineaGarantiaIts", "GarantiaIt_Id");
        }
    }
}
