/*
 * Loads RecargoIVA entities using only the inherited CsvPopulater behaviour, with no overrides.
 */
using System.Data.Entity;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters
{
    class RecargoIVAPopulater: CsvPopulater<RecargoIVA>
    {
    }
}
