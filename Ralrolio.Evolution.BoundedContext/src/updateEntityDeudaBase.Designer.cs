using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class updateEntityDeudaBase : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(updateEntityDeudaBase));
        
        string IMigrationMetadata.Id
        {
            get { return "201703300855452_updateEntityDeudaBase"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
