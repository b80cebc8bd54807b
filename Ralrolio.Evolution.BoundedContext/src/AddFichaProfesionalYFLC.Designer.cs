using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class AddFichaProfesionalYFLC : IMigrationMetadata
    {        
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddFichaProfesionalYFLC));
        
        string IMigrationMetadata.Id
        {
            get { return "201706221050573_AddFichaProfesionalYFLC"; }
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
