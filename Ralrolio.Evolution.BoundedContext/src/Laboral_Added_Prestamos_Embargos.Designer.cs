namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Laboral_Added_Prestamos_Embargos : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Laboral_Added_Prestamos_Embargos));
        
        string IMigrationMetadata.Id
        {
            get { return "201608231231374_Laboral_Added_Prestamos_Embargos"; }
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
