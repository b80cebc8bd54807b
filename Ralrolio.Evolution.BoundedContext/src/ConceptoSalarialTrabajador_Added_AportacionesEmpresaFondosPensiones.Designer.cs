namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class ConceptoSalarialTrabajador_Added_AportacionesEmpresaFondosPensiones : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ConceptoSalarialTrabajador_Added_AportacionesEmpresaFondosPensiones));
        
        string IMigrationMetadata.Id
        {
            get { return "201606270823300_ConceptoSalarialTrabajador_Added_AportacionesEmpresaFondosPensiones"; }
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
