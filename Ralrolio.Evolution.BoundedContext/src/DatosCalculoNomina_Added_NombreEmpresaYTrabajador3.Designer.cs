namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class DatosCalculoNomina_Added_NombreEmpresaYTrabajador3 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DatosCalculoNomina_Added_NombreEmpresaYTrabajador3));
        
        string IMigrationMetadata.Id
        {
            get { return "201605181019409_DatosCalculoNomina_Added_NombreEmpresaYTrabajador3"; }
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
