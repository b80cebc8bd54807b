namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class ConceptoSalarialTrabajador_Added_ReduccionesIrregularidad : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ConceptoSalarialTrabajador_Added_ReduccionesIrregularidad));
        
        string IMigrationMetadata.Id
        {
            get { return "201604120727104_ConceptoSalarialTrabajador_Added_ReduccionesIrregularidad"; }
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
