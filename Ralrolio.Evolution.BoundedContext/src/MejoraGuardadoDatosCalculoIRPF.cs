/*
 * Reworks how IRPF calculation data is stored. The link to DatosCalculoIRPFs moves from
 * ImporteCalculadoIrpfs to CausaRegularizacionImporteIrpfCalculadoes. DatosCalculoIRPFs gains four
 * required columns and ImporteCalculadoIrpfs gains a required FechaGrabacion, which is backfilled
 * from each row's Mes and Anyo. Down reverses the schema changes but not the data.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MejoraGuardadoDatosCalculoIRPF : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.ImporteCalculadoIrpfs", "DatosCalculoIRPF_Id", "dbo.DatosCalculoIRPFs");
            DropIndex("dbo.ImporteCalculadoIrpfs", new[] { "DatosCalculoIRPF_Id" });
            AddColumn("dbo.CausaRegularizacionImporteIrpfCalculadoes", "DatosCalculoIRPF_Id", c => c.Int());
            // Existing rows only get a real value from the update at the end of Up, so that
            // statement must stay after this column is added.
            AddColumn("dbo.ImporteCalculadoIrpfs", "FechaGrabacion", c => c.DateTime(nullable: false));
            // These four required columns are not backfilled here, so existing DatosCalculoIRPFs
            // rows keep whatever the column creation gives them.
            AddColumn("dbo.DatosCalculoIRPFs", "IdFicha", c => c.Int(nullable: false));
            AddColumn("dbo.DatosCalculoIRPFs", "Mes", c => c.Int(nullable: false));
            AddColumn("dbo.DatosCalculoIRPFs", "CuotaRetencionesCalculada", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.DatosCalculoIRPFs", "BaseLiquidable", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            CreateIndex("dbo.CausaRegularizacionImporteIrpfCalculadoes", "DatosCalculoIRPF_Id");
            AddForeignKey("dbo.CausaRegularizacionImporteIrpfCalculadoes", "DatosCalculoIRPF_Id", "dbo.DatosCalculoIRPFs", "Id");
            // The old links are not copied into the new column, so each DatosCalculoIRPF_Id value
            // held here is discarded.
            DropColumn("dbo.ImporteCalculadoIrpfs", "DatosCalculoIRPF_Id");

            // CONCAT builds a day/month/year string and style 103 reads it as dd/mm/yyyy. For
            // example, Mes 3 and Anyo Y give '01/3/Y', the first of March of that year.
            Sql("update dbo.ImporteCalculadoIrpfs set FechaGrabacion = CONVERT(datetime2, CONCAT('01/', Mes, '/', Anyo), 103);");
        }
        
        public override void Down()
        {
            // The column is re-added before the index and key are rebuilt on it; its values come
            // back NULL.
            AddColumn("dbo.ImporteCalculadoIrpfs", "DatosCalculoIRPF_Id", c => c.Int());
            DropForeignKey("dbo.CausaRegularizacionImporteIrpfCalculadoes", "DatosCalculoIRPF_Id", "dbo.DatosCalculoIRPFs");
            DropIndex("dbo.CausaRegularizacionImporteIrpfCalculadoes", new[] { "DatosCalculoIRPF_Id" });
            DropColumn("dbo.DatosCalculoIRPFs", "BaseLiquidable");
            DropColumn("dbo.DatosCalculoIRPFs", "CuotaRetencionesCalculada");
            DropColumn("dbo.DatosCalculoIRPFs", "Mes");
            DropColumn("dbo.DatosCalculoIRPFs", "IdFicha");
            DropColumn("dbo.ImporteCalculadoIrpfs", "FechaGrabacion");
            DropColumn("dbo.CausaRegularizacionImporteIrpfCalculadoes", "DatosCalculoIRPF_Id");
            CreateIndex("dbo.ImporteCalculadoIrpfs", "DatosCalculoIRPF_Id");
            AddForeignKey("dbo.ImporteCalculadoIrpfs", "DatosCalculoIRPF_Id", "dbo.DatosCalculoIRPFs", "Id");
        }
    }
}
