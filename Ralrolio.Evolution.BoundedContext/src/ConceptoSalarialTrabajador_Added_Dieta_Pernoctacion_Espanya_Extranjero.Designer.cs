namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class ConceptoSalarialTrabajador_Added_Dieta_Pernoctacion_Espanya_Extranjero : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ConceptoSalarialTrabajador_Added_Dieta_Pernoctacion_Espanya_Extranjero));
        
        string IMigrationMetadata.Id
        {
            get { return "201606280947370_ConceptoSalarialTrabajador_Added_Dieta_Pernoctacion_Espanya_Extranjero"; }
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
