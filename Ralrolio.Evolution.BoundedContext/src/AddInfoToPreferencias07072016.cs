using System;
using System.Data.Entity.Migrations;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class AddInfoToPreferencias07072016 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddInfoToPreferencias07072016));
        
        string IMigrationMetadata.Id
        {
            get { return "201607071031352_AddInfoToPreferencias07072016"; }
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
            AddColumn("dbo.Preferencias", "RutaDeInformes", c => c.String());
            AddColumn("dbo.Preferencias", "Empresa_Id", c => c.Int());
            CreateIndex("dbo.Preferencias", "Empresa_Id");
            AddForeignKey("dbo.Preferencias", "Empresa_Id", "dbo.Empresas", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Preferencias", "Empresa_Id", "dbo.Empresas");
            DropIndex("dbo.Preferencias", new[] { "Empresa_Id" });
            DropColumn("dbo.Preferencias", "Empresa_Id");
            DropColumn("dbo.Preferencias", "RutaDeInformes");
        }
    }
}
