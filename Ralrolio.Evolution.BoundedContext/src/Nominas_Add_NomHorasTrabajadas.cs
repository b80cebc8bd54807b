/*
 * Adds a nullable decimal NumHoras column to dbo.Sueldoes, with 4 of its 18 digits after the
 * point, and Down drops it.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Nominas_Add_NomHorasTrabajadas : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Sueldoes", "NumHoras", c => c.Decimal(precision: 18, scale: 4));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Sueldoes", "NumHoras");
        }
    }
}
