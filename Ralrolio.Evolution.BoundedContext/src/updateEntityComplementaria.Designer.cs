using System.CodeDom.Compiler;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class updateEntityComplementaria : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(updateEntityComplementaria));
        
        string IMigrationMetadata.Id
        {
            get { return "201703240834306_updateEntityComplementaria"; }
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
