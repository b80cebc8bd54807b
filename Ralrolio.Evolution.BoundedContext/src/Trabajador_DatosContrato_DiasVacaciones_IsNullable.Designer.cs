using System.CodeDom.Compiler;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Utilities;
using System.Resources;
using System.Text;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Trabajador_DatosContrato_DiasVacaciones_IsNullable : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(Trabajador_DatosContrato_DiasVacaciones_IsNullable));
        
        string IMigrationMetadata.Id
        {
            get { return "201602021155162_Trabajador_DatosContrato_DiasVacaciones_IsNullable"; }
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
