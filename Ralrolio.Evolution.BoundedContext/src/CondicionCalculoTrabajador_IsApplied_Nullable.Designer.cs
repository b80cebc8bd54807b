namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class CondicionCalculoTrabajador_IsApplied_Nullable : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CondicionCalculoTrabajador_IsApplied_Nullable));
        
        string IMigrationMetadata.Id
        {
            get { return "201609060748108_CondicionCalculoTrabajador_IsApplied_Nullable"; }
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
