namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_1_47 : DbMigration, IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_1_47));
        
        string IMigrationMetadata.Id {
            get { return "202110251229402_Version_1_1_47"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            AddColumn("dbo.PagaExtras", "PorcentajeDescuentoIT", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.FABs", "DeclaracionResponsableFormacion", c => c.String());
            AddColumn("dbo.FABs", "AplicacionExoneracionesTrabajador", c => c.String());
            AddColumn("dbo.VariacionesDiaYHora", "NoExonerado", c => c.Boolean(nullable: false));
            DropColumn("dbo.FABs", "Reservado2");
        }
        
        public override void Down() {
            AddColumn("dbo.FABs", "Reservado2", c => c.String());
            DropColumn("dbo.VariacionesDiaYHora", "NoExonerado");
            DropColumn("dbo.FABs", "AplicacionExoneracionesTrabajador");
            DropColumn("dbo.FABs", "DeclaracionResponsableFormacion");
            DropColumn("dbo.PagaExtras", "PorcentajeDescuentoIT");
        }
    }
}
