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
    public sealed class AddLiteralToVariacionUnidades : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddLiteralToVariacionUnidades));
        
        string IMigrationMetadata.Id
        {
            get { return "201607071346314_AddLiteralToVariacionUnidades"; }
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
            AddColumn("dbo.VariacionesConceptoSalarialTrabajador", "Literal", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.VariacionesConceptoSalarialTrabajador", "Literal");
        }
    }
}
