namespace Ralrolio.Evolution.BoundedContext.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class CotizacionFormacion_Added_PrecioHorasFormacion : IMigrationMetadata {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CotizacionFormacion_Added_PrecioHorasFormacion));
        
        string IMigrationMetadata.Id {
            get { return "201606160902326_CotizacionFormacion_Added_PrecioHorasFormacion"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}
