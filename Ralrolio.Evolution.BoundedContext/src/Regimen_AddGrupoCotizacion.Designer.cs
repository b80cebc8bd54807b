namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Regimen_AddGrupoCotizacion : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Regimen_AddGrupoCotizacion));
        
        string IMigrationMetadata.Id
        {
            get { return "201607041225222_Regimen_AddGrupoCotizacion"; }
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
