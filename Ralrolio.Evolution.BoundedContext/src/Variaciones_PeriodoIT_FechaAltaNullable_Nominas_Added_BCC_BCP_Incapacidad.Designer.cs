namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Variaciones_PeriodoIT_FechaAltaNullable_Nominas_Added_BCC_BCP_Incapacidad : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Variaciones_PeriodoIT_FechaAltaNullable_Nominas_Added_BCC_BCP_Incapacidad));
        
        string IMigrationMetadata.Id
        {
            get { return "201603151740241_Variaciones_PeriodoIT_FechaAltaNullable_Nominas_Added_BCC_BCP_Incapacidad"; }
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
