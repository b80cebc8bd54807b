namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class Version_1_1_50 : DbMigration, IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_1_50));
        
        string IMigrationMetadata.Id {
            get { return "202111300713168_Version_1_1_50"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            AddColumn("dbo.ConceptoSalarials", "EsMaestro", c => c.Boolean(nullable: false));
            Sql("Update dbo.ConceptoSalarials set EsMaestro = 1 where CodigoEmpresa = '####' and CodigoConvenio = '###' and CodigoCentro = '###'");
            DropColumn("dbo.ConceptoSalarials", "CodigoEmpresa");
            DropColumn("dbo.ConceptoSalarials", "CodigoCentro");
            DropColumn("dbo.ConceptoSalarials", "CodigoConvenio");
        }
        
        public override void Down() {
            AddColumn("dbo.ConceptoSalarials", "CodigoConvenio", c => c.String());
            AddColumn("dbo.ConceptoSalarials", "CodigoCentro", c => c.String());
            AddColumn("dbo.ConceptoSalarials", "CodigoEmpresa", c => c.String());
            DropColumn("dbo.ConceptoSalarials", "EsMaestro");
        }
    }
}
