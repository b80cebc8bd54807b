namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class ConceptosNomina_Added_TipoConcepto_Tramos_Added_Ajustado30Dias : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ConceptosNomina_Added_TipoConcepto_Tramos_Added_Ajustado30Dias));
        
        string IMigrationMetadata.Id
        {
            get { return "201605021311070_ConceptosNomina_Added_TipoConcepto_Tramos_Added_Ajustado30Dias"; }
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
