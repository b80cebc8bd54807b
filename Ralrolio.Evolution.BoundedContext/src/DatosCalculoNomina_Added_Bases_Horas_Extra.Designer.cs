namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class DatosCalculoNomina_Added_Bases_Horas_Extra : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DatosCalculoNomina_Added_Bases_Horas_Extra));
        
        string IMigrationMetadata.Id
        {
            get { return "201606281243527_DatosCalculoNomina_Added_Bases_Horas_Extra"; }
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
