namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class VariacionEmpresas_BonificacionFormacionContinua_Int_to_Decimal : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(VariacionEmpresas_BonificacionFormacionContinua_Int_to_Decimal));
        
        string IMigrationMetadata.Id
        {
            get { return "201605251336073_VariacionEmpresas_BonificacionFormacionContinua_Int_to_Decimal"; }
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
