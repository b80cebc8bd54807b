/*
 * Sets every null BaseHorasExtra in dbo.Sueldoes to 0.
 */
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class SetValue_BaseHorasExtra : DbMigration
    {
        public override void Up()
        {
            Sql("update dbo.Sueldoes set BaseHorasExtra=0 where BaseHorasExtra is null");
        }
        
        /// <summary>
        /// Left empty, so a rollback keeps the zeros and cannot restore the nulls.
        /// </summary>
        public override void Down()
        {
        }
    }
}
