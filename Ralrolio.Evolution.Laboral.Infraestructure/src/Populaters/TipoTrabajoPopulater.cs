/*
 * Seeds TipoTrabajo entities entirely through inherited CsvPopulater behaviour, with no overrides
 * or custom mappings.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DatosParte;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    using Core.Infraestructure.Data.Populaters;

    internal class TipoTrabajoPopulater : CsvPopulater<TipoTrabajo>
    {
    }
}
