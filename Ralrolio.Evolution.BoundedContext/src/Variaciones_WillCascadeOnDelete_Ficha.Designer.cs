namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Variaciones_WillCascadeOnDelete_Ficha : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Variaciones_WillCascadeOnDelete_Ficha));
        
        string IMigrationMetadata.Id
        {
            get { return "201604111401566_Variaciones_WillCascadeOnDelete_Ficha"; }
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
