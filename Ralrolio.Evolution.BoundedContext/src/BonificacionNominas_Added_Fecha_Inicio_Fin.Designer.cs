namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class BonificacionNominas_Added_Fecha_Inicio_Fin : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(BonificacionNominas_Added_Fecha_Inicio_Fin));
        
        string IMigrationMetadata.Id
        {
            get { return "201605051510383_BonificacionNominas_Added_Fecha_Inicio_Fin"; }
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
