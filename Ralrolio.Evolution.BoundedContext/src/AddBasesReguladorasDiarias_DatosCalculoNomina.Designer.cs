namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class AddBasesReguladorasDiarias_DatosCalculoNomina : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddBasesReguladorasDiarias_DatosCalculoNomina));
        
        string IMigrationMetadata.Id
        {
            get { return "201705171310493_AddBasesReguladorasDiarias_DatosCalculoNomina"; }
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
