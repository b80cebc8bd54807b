/*
 * Specializes the generic CsvPopulater base for Banco entities and adds no members of its own.
 */
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Core.Infraestructure.Data.Populaters;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters
{
    class BancoPopulater : CsvPopulater<Banco>
    {
    }
}
