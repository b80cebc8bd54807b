namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class Version_1_1_49 : DbMigration, IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_1_49));
        
        string IMigrationMetadata.Id {
            get { return "202111151038115_Version_1_1_49"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            AddColumn("dbo.ConvenioSuscritoes", "CodigoConvenioSeguridadSocial", c => c.String());
        }
        
        public override void Down() {
            DropColumn("dbo.ConvenioSuscritoes", "CodigoConvenioSeguridadSocial");
        }
    }
}
