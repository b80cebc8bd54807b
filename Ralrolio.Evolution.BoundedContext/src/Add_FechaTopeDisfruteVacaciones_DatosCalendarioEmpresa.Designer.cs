namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Add_FechaTopeDisfruteVacaciones_DatosCalendarioEmpresa : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Add_FechaTopeDisfruteVacaciones_DatosCalendarioEmpresa));
        
        string IMigrationMetadata.Id
        {
            get { return "201604111359390_Add_FechaTopeDisfruteVacaciones_DatosCalendarioEmpresa"; }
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
