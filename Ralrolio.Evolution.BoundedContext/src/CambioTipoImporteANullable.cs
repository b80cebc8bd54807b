/*
 * Migration that makes GarantiaITs.TipoImporte nullable and makes LineaGarantiaIts.Importe and
 * Porcentaje non-nullable, rewriting existing rows to fit each new rule. Up also empties Layouts,
 * which Down does not restore.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CambioTipoImporteANullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.GarantiaITs", "TipoImporte", c => c.Int());
            // Stored 0 values become null once the column allows nulls, and Down turns them back
            // into 0.
            Sql("update dbo.GarantiaITs set TipoImporte = null where TipoImporte = 0;");
            // Nulls are replaced with 0 before the column becomes NOT NULL, or the ALTER would
            // fail on existing rows.
            Sql("update dbo.LineaGarantiaIts set Importe = 0 where Importe is null;");
            AlterColumn("dbo.LineaGarantiaIts", "Importe", c => c.Double(nullable: false));
            Sql("update dbo.LineaGarantiaIts set Porcentaje = 0 where Porcentaje is null;");
            AlterColumn("dbo.LineaGarantiaIts", "Porcentaje", c => c.Double(nullable: false));
            Sql("delete from dbo.Layouts;");
        }
        
        public override void Down()
        {
            AlterColumn("dbo.LineaGarantiaIts", "Porcentaje", c => c.Double());
            AlterColumn("dbo.LineaGarantiaIts", "Importe", c => c.Double());
            Sql("update dbo.GarantiaITs set TipoImporte = 0 where TipoImporte is null;");
            AlterColumn("dbo.GarantiaITs", "TipoImporte", c => c.Int(nullable: false));
        }
    }
}
