namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class CondicionCalculoTrabajador_Added_IsAppliedInCentro : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CondicionCalculoTrabajador_Added_IsAppliedInCentro));
        
        string IMigrationMetadata.Id
        {
            get { return "201603311430549_CondicionCalculoTrabajador_Added_IsAppliedInCentro"; }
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
