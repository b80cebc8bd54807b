namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class ConfiguracionSeguridadSocial_AyuntamientosReducciones_ChangedTypeToEnum : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ConfiguracionSeguridadSocial_AyuntamientosReducciones_ChangedTypeToEnum));
        
        string IMigrationMetadata.Id
        {
            get { return "201604131545488_ConfiguracionSeguridadSocial_AyuntamientosReducciones_ChangedTypeToEnum"; }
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
