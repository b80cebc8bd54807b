namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Version_1_0_49_1 : DbMigration
    {
        public override void Up()
        {
            Sql("update dbo.Sueldoes set BrutoCotizableAtraso = 0, BrutoNoCotizableAtraso = 0, HorasExtraAtraso = 0, HorasExtraEstructuralesAtraso = 0, RetribucionEspecieAtraso = 0 where Discriminator = 'Atraso' and BrutoCotizableAtraso is null");
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosActualValoracionEnEspecie", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosActualIngresoACuenta", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_1ValoracionEnEspecie", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_1IngresoACuenta", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_2ValoracionEnEspecie", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_2IngresoACuenta", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_3ValoracionEnEspecie", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_3IngresoACuenta", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_4ValoracionEnEspecie", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_4IngresoACuenta", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Tramoes", "FechaControl", c => c.DateTime());
            AlterColumn("dbo.DatosAtrasoes", "FechaControl", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.DatosAtrasoes", "FechaControl", c => c.DateTime());
            DropColumn("dbo.Tramoes", "FechaControl");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_4IngresoACuenta");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_4ValoracionEnEspecie");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_3IngresoACuenta");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_3ValoracionEnEspecie");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_2IngresoACuenta");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_2ValoracionEnEspecie");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_1IngresoACuenta");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosAnterior_1ValoracionEnEspecie");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosActualIngresoACuenta");
            DropColumn("dbo.AcumuladoIRPFs", "AtrasosActualValoracionEnEspecie");
        }
    }
}
