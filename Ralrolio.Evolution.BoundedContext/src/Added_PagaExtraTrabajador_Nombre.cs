/*
 * Entity Framework migration with empty Up and Down, so it changes no schema either way.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Added_PagaExtraTrabajador_Nombre : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
