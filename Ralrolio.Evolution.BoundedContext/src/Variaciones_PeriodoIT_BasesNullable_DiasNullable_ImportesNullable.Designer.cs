namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Variaciones_PeriodoIT_BasesNullable_DiasNullable_ImportesNullable : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Variaciones_PeriodoIT_BasesNullable_DiasNullable_ImportesNullable));
        
        string IMigrationMetadata.Id
        {
            get { return "201603160959398_Variaciones_PeriodoIT_BasesNullable_DiasNullable_ImportesNullable"; }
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
