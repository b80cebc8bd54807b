/*
 * Migration that removes the ImporteCalculadoIrpfs table along with its links to DatosIRPFs and
 * from CausaRegularizacionImporteIrpfCalculadoes. It adds a required FechaCreacion column to
 * DatosCalculoIRPFs and sets TributaIRPFEnEspecie to 0 on every ConceptoSalarials row. Up drops
 * the foreign keys and indexes before the column and table they depend on. Down rebuilds the table
 * empty and reattaches them in the opposite order.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MejoraGuardadoDatosCalculoIRPF_Parte2 : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.CausaRegularizacionImporteIrpfCalculadoes", "ImporteCalculadoIrpf_Id", "dbo.ImporteCalculadoIrpfs");
            DropForeignKey("dbo.ImporteCalculadoIrpfs", "DatosIRPF_Id", "dbo.DatosIRPFs");
            DropIndex("dbo.CausaRegularizacionImporteIrpfCalculadoes", new[] { "ImporteCalculadoIrpf_Id" });
            DropIndex("dbo.ImporteCalculadoIrpfs", new[] { "DatosIRPF_Id" });
            AddColumn("dbo.DatosCalculoIRPFs", "FechaCreacion", c => c.DateTime(nullable: false));
            DropColumn("dbo.CausaRegularizacionImporteIrpfCalculadoes", "ImporteCalculadoIrpf_Id");
            // Dropping the table deletes its rows, and Down recreates only the structure, so that
            // data is not brought back.
            DropTable("dbo.ImporteCalculadoIrpfs");
            // Down does not undo this update, so the earlier values are lost after a rollback.
            Sql("update dbo.ConceptoSalarials set TributaIRPFEnEspecie = 0;");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.ImporteCalculadoIrpfs",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FechaCreacion = c.DateTime(nullable: false),
                        Anualidad = c.Int(nullable: false),
                        TipoImporte = c.Int(nullable: false),
                        BaseImponible = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ImporteRetencion = c.Decimal(nullable: false, precision: 18, scale: 4),
                        ImporteIngresoACuenta = c.Int(nullable: false),
                        DatosIRPF_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            AddColumn("dbo.CausaRegularizacionImporteIrpfCalculadoes", "ImporteCalculadoIrpf_Id", c => c.Int());
            DropColumn("dbo.DatosCalculoIRPFs", "FechaCreacion");
            CreateIndex("dbo.ImporteCalculadoIrpfs", "DatosIRPF_Id");
            CreateIndex("dbo.CausaRegularizacionImporteIrpfCalculadoes", "ImporteCalculadoIrpf_Id");
            // Deleting a DatosIRPFs row cascades to its ImporteCalculadoIrpfs rows, while the link
            // from CausaRegularizacion rows has no cascade.
            AddForeignKey("dbo.ImporteCalculadoIrpfs", "DatosIRPF_Id", "dbo.DatosIRPFs", "Id", cascadeDelete: true);
            AddForeignKey("dbo.CausaRegularizacionImporteIrpfCalculadoes", "ImporteCalculadoIrpf_Id", "dbo.ImporteCalculadoIrpfs", "Id");
        }
    }
}
