/*
 * Seeds TipoAtrasos entities purely through the inherited CsvPopulater behaviour, adding nothing.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    using Core.Infraestructure.Data.Populaters;
    using Domain.Entities.Maestros;

    internal class TipoAtrasosPopulater : CsvPopulater<TipoAtrasos>
    {
    }
}
