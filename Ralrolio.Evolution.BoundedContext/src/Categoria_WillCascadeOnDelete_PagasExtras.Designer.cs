namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class Categoria_WillCascadeOnDelete_PagasExtras : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Categoria_WillCascadeOnDelete_PagasExtras));
        
        string IMigrationMetadata.Id
        {
            get { return "201603221622363_Categoria_WillCascadeOnDelete_PagasExtras"; }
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
