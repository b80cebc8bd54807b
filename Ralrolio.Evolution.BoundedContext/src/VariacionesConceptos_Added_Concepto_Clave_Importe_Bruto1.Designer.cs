namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class VariacionesConceptos_Added_Concepto_Clave_Importe_Bruto1 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(VariacionesConceptos_Added_Concepto_Clave_Importe_Bruto1));
        
        string IMigrationMetadata.Id
        {
            get { return "201603311540197_VariacionesConceptos_Added_Concepto_Clave_Importe_Bruto1"; }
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
