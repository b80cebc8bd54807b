namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class CodigosCNAE_WillCascadeOnDelete_LineasAndPorcentajes : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CodigosCNAE_WillCascadeOnDelete_LineasAndPorcentajes));
        
        string IMigrationMetadata.Id
        {
            get { return "201603231017239_CodigosCNAE_WillCascadeOnDelete_LineasAndPorcentajes"; }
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
