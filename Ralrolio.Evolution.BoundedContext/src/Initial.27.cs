using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
    
namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
    }
}
