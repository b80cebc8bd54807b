/*
 * Adds two nullable decimal(18,4) columns, DiasCotizadosAlta and DiasCotizadosIT, to dbo.Sueldoes,
 * then runs generated SQL on that table; Down drops both columns.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using Ralrolio.Evolution.BoundedContext.Utilities;
    
    public partial class Nominas_Added_DiasCotizadosAlta_DiasCotizadosBajaIT : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Sueldoes", "DiasCotizadosAlta", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Sueldoes", "DiasCotizadosIT", c => c.Decimal(precision: 18, scale: 4));
            // This runs after both AddColumn calls, so its SQL sees the new columns; Down does not
            // undo it.
            Sql(SqlUtilities.GetSqlToInitializeAllNumericFieldsInTable("Sueldoes"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Sueldoes", "DiasCotizadosIT");
            DropColumn("dbo.Sueldoes", "DiasCotizadosAlta");
        }
    }
}
