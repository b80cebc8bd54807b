/*
 * An Entity Framework 6 code-first migration that lets thirteen decimal(18,4) columns of
 * dbo.VariacionesPeridoIT hold NULL, and makes them NOT NULL again on rollback. The migrations
 * runner calls Up when applying and Down when reverting. This partial class pairs with the
 * generated metadata half, which supplies the migration Id and the Target model snapshot. Up and
 * Down touch the same columns, with Down walking them in reverse order.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Variaciones_PeriodoIT_BasesNullable_DiasNullable_ImportesNullable : DbMigration
    {
        /// <summary>
        /// No nullable argument is passed, so each column builder yields a nullable column.
        /// Precision and scale are repeated because AlterColumn replaces the whole column
        /// definition, not only its nullability.
        /// </summary>
        public override void Up()
        {
            // The table name must match the existing table exactly as spelled here. Precision 18
            // with scale 4 allows 14 integer digits and 4 decimals, so the largest value is
            // 99999999999999.9999.
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasDeCotizacion", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasCotizacionPorJornadasReales", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAlCeroPorciento", c => c.Decimal(precision: 18,scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl60PorcientoEmpresa", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl60PorcientoINSS", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl75PorcientoINSS", c => c.Decimal(precision: 18, scale: 4));
            // The amount and base columns use the same decimal(18,4) type as the day-count columns
            // above, so only nullability changes for every column.
            AlterColumn("dbo.VariacionesPeridoIT", "ImporteIndemnizacionEmpresa", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "ImporteIndemnizacionINSS", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "ImporteGarantiaITEmpresa", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "BaseRegDiariaDeEnfermedad", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "BaseRegDiariaDeAccidenteTrabajo", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "BaseRegDiariaHorasExtras", c => c.Decimal(precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "TrabajadoresATiempoParcialBaseRCalculoDiariaPrestacion", c => c.Decimal(precision: 18, scale: 4));
        }
        
        /// <summary>
        /// Reverting needs every row to hold a value in these columns first, because the database
        /// rejects a change to NOT NULL while any row still contains NULL.
        /// </summary>
        public override void Down()
        {
            // Reverse order mirrors Up. Each statement alters an independent column, so the order
            // does not change the result.
            AlterColumn("dbo.VariacionesPeridoIT", "TrabajadoresATiempoParcialBaseRCalculoDiariaPrestacion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "BaseRegDiariaHorasExtras", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "BaseRegDiariaDeAccidenteTrabajo", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "BaseRegDiariaDeEnfermedad", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "ImporteGarantiaITEmpresa", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "ImporteIndemnizacionINSS", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "ImporteIndemnizacionEmpresa", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl75PorcientoINSS", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl60PorcientoINSS", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAl60PorcientoEmpresa", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasAlCeroPorciento", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasCotizacionPorJornadasReales", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.VariacionesPeridoIT", "NumDiasDeCotizacion", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
    }
}
