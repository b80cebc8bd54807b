/*
 * Changes the numeric columns of five tables from double-precision floating point to fixed-point
 * decimal with precision 18 and scale 4, and can reverse that change. The Entity Framework
 * migrations runner calls Up to move the database forward past this migration and Down to roll it
 * back. The other half of this partial class supplies the identifier and target model that the
 * runner uses to order and record the migration. Every step is a single AlterColumn, so existing
 * rows are converted in place in their current columns rather than copied into new ones.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FacturaContableWithDecimal : DbMigration
    {
        /// <summary>
        /// Applies the type change one column at a time, 64 columns in all. A decimal(18, 4) column
        /// holds up to 18 digits, 4 of them after the point, which leaves 14 before it. The largest
        /// storable magnitude is therefore 99,999,999,999,999.9999, and any existing double value
        /// beyond that makes the conversion fail. Digits past the fourth decimal place are not
        /// kept: 12.345678 is stored with four decimals, for example 12.3457 when the database
        /// rounds.
        /// </summary>
        public override void Up()
        {
            // All forty-six CampoNN columns of Modelo303 get identical settings. None of the calls
            // passes a nullable argument, so the migration does not state nullability and leaves
            // it to the column builder's default.
            AlterColumn("dbo.Modelo303", "Campo01", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo02", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo03", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo04", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo05", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo06", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo07", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo08", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo09", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo10", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo11", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo12", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo13", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo14", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo15", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo16", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo17", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo18", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo19", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo20", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo21", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo22", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo23", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo24", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo25", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo26", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo27", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo28", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo29", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo30", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo31", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo32", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo33", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo34", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo35", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo36", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo37", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo38", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo39", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo40", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo41", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo42", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo43", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo44", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo45", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.Modelo303", "Campo46", c => c.Decimal(precision: 18, scale: 4));
            // The invoice header total uses the same precision and scale as every other column
            // here. Values moved between the header, line and summary tables therefore keep one
            // range and one number of decimals.
            AlterColumn("dbo.FacturaContables", "TotalFactura", c => c.Decimal(precision: 18, scale: 4));
            // The six line-level amount columns of LineaFacturaContables are converted the same
            // way. Values that already had four or fewer decimals and fewer than 15 integer digits
            // keep their decimal digits exactly.
            AlterColumn("dbo.LineaFacturaContables", "BaseImponible", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaFacturaContables", "CuotaIVA", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaFacturaContables", "CuotaRecargoEquivalencia", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaFacturaContables", "Retencion", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaFacturaContables", "BaseRetencion", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaFacturaContables", "Importe", c => c.Decimal(precision: 18, scale: 4));
            // The eight summary columns are converted like the others. After the change, a value
            // such as 0.1, which a double can only approximate, is held exactly.
            AlterColumn("dbo.LineaResumenFacturaContables", "BaseImponible", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaResumenFacturaContables", "IVA", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaResumenFacturaContables", "CuotaIVA", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaResumenFacturaContables", "Recargo", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaResumenFacturaContables", "CuotaRecargo", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaResumenFacturaContables", "IVADeducible", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaResumenFacturaContables", "IVANoDeducible", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaResumenFacturaContables", "IVARepercutido", c => c.Decimal(precision: 18, scale: 4));
            // The three retention summary columns are the last steps of Up. If any earlier
            // conversion fails, these are not reached.
            AlterColumn("dbo.LineaResumenRetencionFacturaContables", "BaseRetencion", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaResumenRetencionFacturaContables", "Retencion", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.LineaResumenRetencionFacturaContables", "ImporteRetencion", c => c.Decimal(precision: 18, scale: 4));
        }
        
        /// <summary>
        /// Restores double-precision floating point for every column that Up changed, in the exact
        /// reverse of Up's order. Decimal values always fit in a double, because its range far
        /// exceeds 14 integer digits. However, a value like 0.1 becomes its nearest binary
        /// approximation again. The rounding that Up applied is not undone, so after a round trip
        /// the data can differ from its state before Up, even though the schema matches.
        /// </summary>
        public override void Down()
        {
            // Begins with the retention summary columns, which were the last ones Up touched, so
            // the sequence mirrors Up step for step.
            AlterColumn("dbo.LineaResumenRetencionFacturaContables", "ImporteRetencion", c => c.Double());
            AlterColumn("dbo.LineaResumenRetencionFacturaContables", "Retencion", c => c.Double());
            AlterColumn("dbo.LineaResumenRetencionFacturaContables", "BaseRetencion", c => c.Double());
            AlterColumn("dbo.LineaResumenFacturaContables", "IVARepercutido", c => c.Double());
            AlterColumn("dbo.LineaResumenFacturaContables", "IVANoDeducible", c => c.Double());
            AlterColumn("dbo.LineaResumenFacturaContables", "IVADeducible", c => c.Double());
            AlterColumn("dbo.LineaResumenFacturaContables", "CuotaRecargo", c => c.Double());
            AlterColumn("dbo.LineaResumenFacturaContables", "Recargo", c => c.Double());
            AlterColumn("dbo.LineaResumenFacturaContables", "CuotaIVA", c => c.Double());
            AlterColumn("dbo.LineaResumenFacturaContables", "IVA", c => c.Double());
            AlterColumn("dbo.LineaResumenFacturaContables", "BaseImponible", c => c.Double());
            AlterColumn("dbo.LineaFacturaContables", "Importe", c => c.Double());
            AlterColumn("dbo.LineaFacturaContables", "BaseRetencion", c => c.Double());
            AlterColumn("dbo.LineaFacturaContables", "Retencion", c => c.Double());
            AlterColumn("dbo.LineaFacturaContables", "CuotaRecargoEquivalencia", c => c.Double());
            AlterColumn("dbo.LineaFacturaContables", "CuotaIVA", c => c.Double());
            AlterColumn("dbo.LineaFacturaContables", "BaseImponible", c => c.Double());
            // The invoice header column is reverted after all line and summary columns and before
            // the Modelo303 block, matching its middle position in Up.
            AlterColumn("dbo.FacturaContables", "TotalFactura", c => c.Double());
            // The Modelo303 columns run from Campo46 down to Campo01, the reverse of Up's Campo01
            // to Campo46 sequence.
            AlterColumn("dbo.Modelo303", "Campo46", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo45", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo44", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo43", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo42", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo41", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo40", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo39", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo38", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo37", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo36", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo35", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo34", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo33", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo32", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo31", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo30", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo29", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo28", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo27", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo26", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo25", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo24", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo23", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo22", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo21", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo20", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo19", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo18", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo17", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo16", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo15", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo14", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo13", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo12", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo11", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo10", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo09", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo08", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo07", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo06", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo05", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo04", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo03", c => c.Double());
            AlterColumn("dbo.Modelo303", "Campo02", c => c.Double());
            // This is the final step of Down. After it, all 64 columns that Up converted are back
            // to double.
            AlterColumn("dbo.Modelo303", "Campo01", c => c.Double());
        }
    }
}
