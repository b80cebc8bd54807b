/*
 * Defines a schema migration in which Up creates two tables, adds flag and permission columns to
 * four existing tables, and links Empresas to RalrolioPermissions through an indexed, nullable
 * foreign key. Down removes exactly what Up adds, so the two methods must be edited together. The
 * migration's Id and its model snapshot (the Target resource) come from the companion partial
 * class through IMigrationMetadata.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PermissionsInMenuAndCreditoFormacion : DbMigration
    {
        public override void Up()
        {
            // Only a primary key is declared here; TraspasoAsientoCuentaBalanceId is a plain
            // non-nullable int with no foreign key or index.
            CreateTable(
                "dbo.TraspasoResultadoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        EjercicioAnterior = c.Boolean(nullable: false),
                        ReferenciaOperacionDestino = c.String(),
                        ReferenciaOperacionOrigen = c.String(),
                        NomeclaturaCuentaDestinoDebe = c.String(),
                        NomeclaturaCuentaDestinoHaber = c.String(),
                        DevengoOFactura = c.String(),
                        TraspasoAsientoCuentaBalanceId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Each decimal column is precision 18, scale 4, so it holds up to 14 digits before the
            // point and 4 after. ColectivoId, EmpleadoId and CuentaCotizacionId get no
            // constraints.
            CreateTable(
                "dbo.CreditoFormacionContinuas",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Ejercicio = c.Int(nullable: false),
                        FechaPeriodoDesde = c.String(),
                        Activa = c.Boolean(nullable: false),
                        CoeficienteBonificable = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ColectivoId = c.Int(nullable: false),
                        Deleted = c.Boolean(nullable: false),
                        EmpleadoId = c.Int(nullable: false),
                        CreditoHoras = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CreditoDisponibleHoras = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CreditoDisponibleCastigoHoras = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CreditoDisponibleImporte = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CreditoDisponibleCastigoImporte = c.Decimal(nullable: false, precision: 18, scale: 4),
                        CuentaCotizacionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // These non-nullable bit columns are added to tables that may already have rows, which
            // receive false as their value.
            AddColumn("dbo.RalrolioUsers", "MostrarCuadroMandos", c => c.Boolean(nullable: false));
            // The column is nullable, so existing Empresas rows are left null and still satisfy
            // the foreign key added below.
            AddColumn("dbo.Empresas", "RalrolioPermission_Id", c => c.Int());
            AddColumn("dbo.RalrolioPermissions", "IsApplied", c => c.Boolean(nullable: false));
            // With no maxLength given, both permission strings become nullable nvarchar(max)
            // columns.
            AddColumn("dbo.MenuOptions", "CrudPermission", c => c.String());
            AddColumn("dbo.MenuOptions", "AccesoPermission", c => c.String());
            CreateIndex("dbo.Empresas", "RalrolioPermission_Id");
            AddForeignKey("dbo.Empresas", "RalrolioPermission_Id", "dbo.RalrolioPermissions", "Id");
        }
        
        public override void Down()
        {
            // Undoes Up in reverse order. The foreign key and then the index must go before
            // RalrolioPermission_Id, because the column cannot be dropped while either still
            // depends on it.
            DropForeignKey("dbo.Empresas", "RalrolioPermission_Id", "dbo.RalrolioPermissions");
            DropIndex("dbo.Empresas", new[] { "RalrolioPermission_Id" });
            DropColumn("dbo.MenuOptions", "AccesoPermission");
            DropColumn("dbo.MenuOptions", "CrudPermission");
            DropColumn("dbo.RalrolioPermissions", "IsApplied");
            DropColumn("dbo.Empresas", "RalrolioPermission_Id");
            DropColumn("dbo.RalrolioUsers", "MostrarCuadroMandos");
            // Tables go last, in the reverse of their creation order, and any rows they hold are
            // lost.
            DropTable("dbo.CreditoFormacionContinuas");
            DropTable("dbo.TraspasoResultadoes");
        }
    }
}
