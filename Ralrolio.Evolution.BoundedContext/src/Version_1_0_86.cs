namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_0_86 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_0_86));

        public override void Up()
        {
            AddColumn("dbo.Preferencias", "LicenciaProductoLaboral", c => c.String());
            AddColumn("dbo.RegistroModeloes", "TotalDescendientes", c => c.Int(nullable: false));
            AddColumn("dbo.DatosCCCPagoes", "ImporteFijo", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCCCPagoes", "Excesos", c => c.Boolean(nullable: false));
            AlterColumn("dbo.DatosCCCPagoes", "Importe", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.DatosCCCPagoes", "Importe", c => c.Double(nullable: false));
            DropColumn("dbo.DatosCCCPagoes", "Excesos");
            DropColumn("dbo.DatosCCCPagoes", "ImporteFijo");
            DropColumn("dbo.RegistroModeloes", "TotalDescendientes");
            DropColumn("dbo.Preferencias", "LicenciaProductoLaboral");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201912040913394_Version_1_0_86"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
