namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Tramos_Added_Inicio_Fin_PeriodoDevengo : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Tramos_Added_Inicio_Fin_PeriodoDevengo));
        
        string IMigrationMetadata.Id
        {
            get { return "201607051054488_Tramos_Added_Inicio_Fin_PeriodoDevengo"; }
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
