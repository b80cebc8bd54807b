namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Bonificaciones_Added_TipoBonificacion : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Bonificaciones_Added_TipoBonificacion));
        
        string IMigrationMetadata.Id
        {
            get { return "201606141617329_Bonificaciones_Added_TipoBonificacion"; }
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
