namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Variacion_Combos_Now_Nullables : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Variacion_Combos_Now_Nullables));
        
        string IMigrationMetadata.Id
        {
            get { return "201604011004322_Variacion_Combos_Now_Nullables"; }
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
