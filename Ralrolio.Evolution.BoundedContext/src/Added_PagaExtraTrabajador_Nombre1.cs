/*
 * Entity Framework migration adding a nullable text column Nombre to the PagaExtraTrabajadors
 * table, which Down drops again.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Added_PagaExtraTrabajador_Nombre1 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.PagaExtraTrabajadors", "Nombre", c => c.String());
        }
        
        public override void Down()
        {
            // Dropping the column discards any Nombre values stored since Up ran.
            DropColumn("dbo.PagaExtraTrabajadors", "Nombre");
        }
    }
}
