/*
 * Entity Framework migration that makes the contract duration columns for months and days nullable
 * ints, and makes them non-nullable again in Down.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Changed_DatosContrato_DiasSemanaMeses_To_NullableInt : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.DatosContratoes", "DuracionContratoMeses", c => c.Int());
            AlterColumn("dbo.DatosContratoes", "DuracionContratoDias", c => c.Int());
        }
        
        public override void Down()
        {
            // Going back to non-nullable fails on SQL Server if any row still holds a null in
            // these columns.
            AlterColumn("dbo.DatosContratoes", "DuracionContratoDias", c => c.Int(nullable: false));
            AlterColumn("dbo.DatosContratoes", "DuracionContratoMeses", c => c.Int(nullable: false));
        }
    }
}
