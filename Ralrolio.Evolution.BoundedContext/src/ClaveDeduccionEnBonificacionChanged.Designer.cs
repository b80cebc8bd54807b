namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class ClaveDeduccionEnBonificacionChanged : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ClaveDeduccionEnBonificacionChanged));
        
        string IMigrationMetadata.Id
        {
            get { return "201610110949066_ClaveDeduccionEnBonificacionChanged"; }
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
