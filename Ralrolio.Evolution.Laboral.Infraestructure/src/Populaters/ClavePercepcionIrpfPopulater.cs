/*
 * Seeds ClavePercepcionIrpf entities from CSV, using only the inherited populater behaviour.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    internal class ClavePercepcionIrpfPopulater : CsvPopulater<ClavePercepcionIrpf>
    {
    }
}
