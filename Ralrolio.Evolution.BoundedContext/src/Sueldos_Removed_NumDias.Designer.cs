namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Sueldos_Removed_NumDias : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Sueldos_Removed_NumDias));
        
        string IMigrationMetadata.Id
        {
            get { return "201609260835122_Sueldos_Removed_NumDias"; }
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
