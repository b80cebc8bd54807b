namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Version_1_0_39 : DbMigration
    {
        public override void Up()
        {
            // Recomputes withholdings for April and May 2018 as amount × IRPF percentage, rounded
            // to two decimals; for example, 1500 at 12 gives 180.00. Rows with null IRPF keep
            // their stored values.
            Sql("update [dbo].[AcumuladoIRPFs] set Retenciones = ROUND(Retribuciones * IRPF / 100, 2), ILTRetencionesDinerarias = ROUND(ILTPercepcionesDinerarias* IRPF / 100 , 2) WHERE Anyo = 2018 and Mes in (4,5) and IRPF is not null");
            // These dates now live on EmpresaLaborals while Empresas drops its own below; Up
            // copies no values across.
            AddColumn("dbo.EmpresaLaborals", "FechaAltaAsesorDesk", c => c.DateTime());
            AddColumn("dbo.EmpresaLaborals", "FechaBajaAsesorDesk", c => c.DateTime());
            AddColumn("dbo.EmpresaLaborals", "FechaBaja", c => c.DateTime());
            AddColumn("dbo.Trabajadors", "CentroCoste", c => c.String());
            // Non-nullable booleans, so existing rows start as false.
            AddColumn("dbo.DatosBajas", "CalcularVacacionesPtesEjercicioAnterior", c => c.Boolean(nullable: false));
            AddColumn("dbo.DatosBajas", "BloquearCalculoFiniquito", c => c.Boolean(nullable: false));
            AddColumn("dbo.DatosAfiliacions", "DireccionObra", c => c.String());
            AddColumn("dbo.CuentaContableLaborals", "CentroCoste", c => c.Boolean(nullable: false));
            DropColumn("dbo.Empresas", "FechaAltaAsesorDesk");
            DropColumn("dbo.Empresas", "FechaBajaAsesorDesk");
        }
        
        public override void Down()
        {
            // Recreated as nullable, so rolled-back rows come back with no dates.
            AddColumn("dbo.Empresas", "FechaBajaAsesorDesk", c => c.DateTime());
            AddColumn("dbo.Empresas", "FechaAltaAsesorDesk", c => c.DateTime());
            DropColumn("dbo.CuentaContableLaborals", "CentroCoste");
            DropColumn("dbo.DatosAfiliacions", "DireccionObra");
            DropColumn("dbo.DatosBajas", "BloquearCalculoFiniquito");
            DropColumn("dbo.DatosBajas", "CalcularVacacionesPtesEjercicioAnterior");
            DropColumn("dbo.Trabajadors", "CentroCoste");
            DropColumn("dbo.EmpresaLaborals", "FechaBaja");
            DropColumn("dbo.EmpresaLaborals", "FechaBajaAsesorDesk");
            DropColumn("dbo.EmpresaLaborals", "FechaAltaAsesorDesk");
        }
    }
}
