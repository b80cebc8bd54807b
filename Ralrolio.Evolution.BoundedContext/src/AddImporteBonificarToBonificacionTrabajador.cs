using System.CodeDom.Compiler;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class AddImporteBonificarToBonificacionTrabajador : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddImporteBonificarToBonificacionTrabajador));
        
        string IMigrationMetadata.Id
        {
            get { return "201607211458100_AddImporteBonificarToBonificacionTrabajador"; }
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
            AddColumn("dbo.BonificacionTrabajadors", "ImporteBonificar", c => c.Decimal(nullable: false, precision: 18, scale: 4, defaultValue: 0m));
        }
        
        public override void Down()
        {
            DropColumn("dbo.BonificacionTrabajadors", "ImporteBonificar");
        }
    }
}
