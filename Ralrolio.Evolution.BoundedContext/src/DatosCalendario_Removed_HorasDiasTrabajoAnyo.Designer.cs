namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class DatosCalendario_Removed_HorasDiasTrabajoAnyo : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DatosCalendario_Removed_HorasDiasTrabajoAnyo));
        
        string IMigrationMetadata.Id
        {
            get { return "201603311113211_DatosCalendario_Removed_HorasDiasTrabajoAnyo"; }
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
