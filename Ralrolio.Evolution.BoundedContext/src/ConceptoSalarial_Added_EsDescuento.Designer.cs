namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class ConceptoSalarial_Added_EsDescuento : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ConceptoSalarial_Added_EsDescuento));
        
        string IMigrationMetadata.Id
        {
            get { return "201606281647559_ConceptoSalarial_Added_EsDescuento"; }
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
