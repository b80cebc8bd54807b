namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Convenios_Added_DiasTrabajoAnyo_TipoDiasVacaciones : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Convenios_Added_DiasTrabajoAnyo_TipoDiasVacaciones));
        
        string IMigrationMetadata.Id
        {
            get { return "201603311052199_Convenios_Added_DiasTrabajoAnyo_TipoDiasVacaciones"; }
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
