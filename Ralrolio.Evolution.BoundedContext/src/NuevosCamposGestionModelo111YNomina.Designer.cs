namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class NuevosCamposGestionModelo111YNomina : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NuevosCamposGestionModelo111YNomina));
        
        string IMigrationMetadata.Id
        {
            get { return "201612020840172_NuevosCamposGestionModelo111YNomina"; }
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
