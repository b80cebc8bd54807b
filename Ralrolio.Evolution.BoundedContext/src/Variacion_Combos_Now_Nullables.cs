/*
 * Lets the int columns TipoTc1, CalificadorLiquidacion and ClaseLiquidacion in dbo.Variacions hold
 * NULL; Down reverts them in reverse order.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Variacion_Combos_Now_Nullables : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Variacions", "TipoTc1", c => c.Int());
            AlterColumn("dbo.Variacions", "CalificadorLiquidacion", c => c.Int());
            AlterColumn("dbo.Variacions", "ClaseLiquidacion", c => c.Int());
        }
        
        /// <summary>
        /// Making a column NOT NULL again fails if any row still holds NULL there, so such rows
        /// must be filled first.
        /// </summary>
        public override void Down()
        {
            AlterColumn("dbo.Variacions", "ClaseLiquidacion", c => c.Int(nullable: false));
            AlterColumn("dbo.Variacions", "CalificadorLiquidacion", c => c.Int(nullable: false));
            AlterColumn("dbo.Variacions", "TipoTc1", c => c.Int(nullable: false));
        }
    }
}
