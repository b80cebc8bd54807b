namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class PrestamosYEmbargos_Calculo_PagaExtra_ReciboSeparado : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(PrestamosYEmbargos_Calculo_PagaExtra_ReciboSeparado));
        
        string IMigrationMetadata.Id
        {
            get { return "201609121614091_PrestamosYEmbargos_Calculo_PagaExtra_ReciboSeparado"; }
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
