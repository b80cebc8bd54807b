namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed class Version_1_1_22 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Version_1_1_22));
        
        string IMigrationMetadata.Id
        {
            get { return "202011301034095_Version_1_1_22"; }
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
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioEnero", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioFebrero", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioMarzo", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioAbril", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioMayo", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioJunio", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioJulio", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioAgosto", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioSeptiembre", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioOctubre", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioNoviembre", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "SalarioDiciembre", c => c.Decimal(precision: 18, scale: 4));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioDiciembre");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioNoviembre");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioOctubre");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioSeptiembre");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioAgosto");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioJulio");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioJunio");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioMayo");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioAbril");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioMarzo");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioFebrero");
            DropColumn("dbo.DatosCalculoIRPFs", "SalarioEnero");
        }
    }
}
