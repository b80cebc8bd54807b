namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_1_23 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_1_23));
        
        string IMigrationMetadata.Id
        {
            get { return "202012281645232_Version_1_1_23"; }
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
            AddColumn("dbo.Declaracions", "UrlPdf", c => c.String());
            AddColumn("dbo.ConceptoSalarials", "ComplementoNoSalarial", c => c.Boolean(nullable: false));
            Sql("UPDATE dbo.ConceptoSalarials SET ComplementoNoSalarial = CASE WHEN PercepcionSalarial = 1 THEN 0 ELSE 1 END");
            DropColumn("dbo.ConceptoSalarials", "PercepcionSalarial");            
        }
        
        public override void Down()
        {
            AddColumn("dbo.ConceptoSalarials", "PercepcionSalarial", c => c.Boolean(nullable: false));
            DropColumn("dbo.ConceptoSalarials", "ComplementoNoSalarial");
            DropColumn("dbo.Declaracions", "UrlPdf");
        }
    }
}
