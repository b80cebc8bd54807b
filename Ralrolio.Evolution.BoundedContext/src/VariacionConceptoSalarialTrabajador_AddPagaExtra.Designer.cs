namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class VariacionConceptoSalarialTrabajador_AddPagaExtra : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(VariacionConceptoSalarialTrabajador_AddPagaExtra));
        
        string IMigrationMetadata.Id
        {
            get { return "201606230929380_VariacionConceptoSalarialTrabajador_AddPagaExtra"; }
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
