using System.Data.Entity.Migrations;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class AddMesToLineaGarantiaIt : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddMesToLineaGarantiaIt));
        
        string IMigrationMetadata.Id
        {
            get { return "201607110855564_AddMesToLineaGarantiaIt"; }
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
            AddColumn("dbo.LineaGarantiaIts", "Mes", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.LineaGarantiaIts", "Mes");
        }
    }
}
