/*
 * Entity Framework migration that adds two required decimal hourly-price columns to
 * dbo.CotizacionFormacions in Up and removes them in Down.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CotizacionFormacion_Added_PrecioHorasFormacion : DbMigration {
        public override void Up() {
            // Precision 18 with scale 4 keeps four decimal places and allows up to 14 integer
            // digits.
            AddColumn("dbo.CotizacionFormacions", "PrecioHoraFormacionPresencial", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AddColumn("dbo.CotizacionFormacions", "PrecioHoraFormacionDistancia", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
        
        public override void Down() {
            // Columns are dropped in the reverse order of Up.
            DropColumn("dbo.CotizacionFormacions", "PrecioHoraFormacionDistancia");
            DropColumn("dbo.CotizacionFormacions", "PrecioHoraFormacionPresencial");
        }
    }
}
