/*
 * Adds three nullable decimal(18,4) premio columns to dbo.AcumuladoIRPFs and deletes the saved
 * Layouts rows of two list screens; Down drops the same columns in reverse order.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPremiosToAcumuladosIRPF : DbMigration
    {
        public override void Up()
        {
            // Runs before the columns are added; Down does not recreate the deleted Layouts rows,
            // so rolling back leaves them gone.
            Sql("delete from Layouts where Screen like '%ListTrabajadorView%' or Screen like '%ListAcumuladoIRPFView%';");
            AddColumn("dbo.AcumuladoIRPFs", "RetenPremios", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "PremiosImgresoACuentaEnEspecie", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.AcumuladoIRPFs", "PremiosIngresoRepercutidoEnEspecie", c => c.Decimal(precision: 18, scale: 4));
        }
        
        public override void Down()
        {
            DropColumn("dbo.AcumuladoIRPFs", "PremiosIngresoRepercutidoEnEspecie");
            DropColumn("dbo.AcumuladoIRPFs", "PremiosImgresoACuentaEnEspecie");
            DropColumn("dbo.AcumuladoIRPFs", "RetenPremios");
        }
    }
}
