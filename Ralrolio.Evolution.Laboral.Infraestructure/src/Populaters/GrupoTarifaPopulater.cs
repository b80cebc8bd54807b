using Ralrolio.Core.Infraestructure.Data.Populaters;
using EntityFramework.Utilities.Seeder;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// CSV load of the rows of the file, each linked to its regime by the Regimen_Id code as the
    /// updater of the same file links it (the limits populater finds the groups by regime).
    /// </summary>
    internal class GrupoTarifaPopulater : CsvPopulater<GrupoTarifa>
    {
        public override CsvColumnMapping<GrupoTarifa>[] CustomMappings<TContext>(TContext context)
        {
            return new GrupoTarifaUpdater().CustomMappings(context);
        }
    }
}
