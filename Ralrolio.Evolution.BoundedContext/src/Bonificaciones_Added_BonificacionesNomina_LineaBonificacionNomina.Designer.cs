namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Bonificaciones_Added_BonificacionesNomina_LineaBonificacionNomina : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Bonificaciones_Added_BonificacionesNomina_LineaBonificacionNomina));
        
        string IMigrationMetadata.Id
        {
            get { return "201604251615176_Bonificaciones_Added_BonificacionesNomina_LineaBonificacionNomina"; }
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
