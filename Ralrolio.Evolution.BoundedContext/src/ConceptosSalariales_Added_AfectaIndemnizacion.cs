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
    public sealed class ConceptosSalariales_Added_AfectaIndemnizacion : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ConceptosSalariales_Added_AfectaIndemnizacion));
        
        string IMigrationMetadata.Id
        {
            get { return "201607111351128_ConceptosSalariales_Added_AfectaIndemnizacion"; }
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
            AddColumn("dbo.ConceptoSalarials", "AfectaIndemnizacion", c => c.Boolean());
            AddColumn("dbo.ConceptoSalarialTrabajadors", "AfectaIndemnizacionTrabajador", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ConceptoSalarialTrabajadors", "AfectaIndemnizacionTrabajador");
            DropColumn("dbo.ConceptoSalarials", "AfectaIndemnizacion");
        }
    }
}
