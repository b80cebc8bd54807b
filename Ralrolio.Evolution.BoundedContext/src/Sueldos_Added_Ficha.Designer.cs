namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Sueldos_Added_Ficha : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Sueldos_Added_Ficha));
        
        string IMigrationMetadata.Id
        {
            get { return "201606151136291_Sueldos_Added_Ficha"; }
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
