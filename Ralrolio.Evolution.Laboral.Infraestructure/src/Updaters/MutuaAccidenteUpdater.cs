using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Brings the accident insurers of the CSV file up to date, matched by id; their province
    /// comes from the postal code, as when they are first loaded.
    /// </summary>
    internal class MutuaAccidenteUpdater : CsvUpdater<MutuaAccidente>
    {
        public override EntityFramework.Utilities.Seeder.CsvColumnMapping<MutuaAccidente>[] CustomMappings<TContext>(TContext context)
        {
            return new MutuasAccidentesPopulater().CustomMappings(context);
        }
    }
}
