namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class AddOtrasRetribucionesClaveLToCOnceptoSalarial : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddOtrasRetribucionesClaveLToCOnceptoSalarial));
        
        string IMigrationMetadata.Id
        {
            get { return "201610060951104_AddOtrasRetribucionesClaveLToCOnceptoSalarial"; }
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
