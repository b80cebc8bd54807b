namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_1_46 : DbMigration, IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_1_46));
        
        string IMigrationMetadata.Id {
            get { return "202110181507252_Version_1_1_46"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            AddColumn("dbo.Sueldoes", "CuotaFLC", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            Sql("Update suel set suel.CuotaFLC=d.CuotaFLC from Sueldoes suel, DatosCalculoNominas d where suel.DatosCalculoNomina_Id = d.Id");
            DropColumn("dbo.DatosCalculoNominas", "CuotaFLC");
        }
        
        public override void Down() {
            AddColumn("dbo.DatosCalculoNominas", "CuotaFLC", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            Sql("Update dat set dat.CuotaFLC= s.CuotaFLC from DatosCalculoNominas dat, Sueldoes s where s.DatosCalculoNomina_Id = dat.Id");
            DropColumn("dbo.Sueldoes", "CuotaFLC");
        }
    }
}
