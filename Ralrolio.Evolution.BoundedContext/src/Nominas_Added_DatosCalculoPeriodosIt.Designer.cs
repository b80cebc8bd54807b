namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Nominas_Added_DatosCalculoPeriodosIt : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Nominas_Added_DatosCalculoPeriodosIt));
        
        string IMigrationMetadata.Id
        {
            get { return "201606211700170_Nominas_Added_DatosCalculoPeriodosIt"; }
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
