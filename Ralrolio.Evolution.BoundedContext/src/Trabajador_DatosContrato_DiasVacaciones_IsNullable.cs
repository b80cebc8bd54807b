/*
 * Lets DiasVacacionesAnuales in dbo.DatosContratoes hold nulls when applied, and makes it a
 * required int again when rolled back.
 */
using System.Data.Entity.Migrations;
    
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    public partial class Trabajador_DatosContrato_DiasVacaciones_IsNullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.DatosContratoes", "DiasVacacionesAnuales", c => c.Int());
        }
        
        public override void Down()
        {
            // Any null values still in the column would block this change.
            AlterColumn("dbo.DatosContratoes", "DiasVacacionesAnuales", c => c.Int(nullable: false));
        }
    }
}
