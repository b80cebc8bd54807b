namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Nominas_Added_ImporteCC_ImportePagasDist_ImporteProrrata_BCCEre : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Nominas_Added_ImporteCC_ImportePagasDist_ImporteProrrata_BCCEre));
        
        string IMigrationMetadata.Id
        {
            get { return "201602221648489_Nominas_Added_ImporteCC_ImportePagasDist_ImporteProrrata_BCCEre"; }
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
