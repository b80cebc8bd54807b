/*
 * Seeds TipoActuacion entities entirely through inherited CsvPopulater behaviour, without
 * overrides or custom column mappings.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    using Core.Infraestructure.Data.Populaters;

    internal class TipoActuacionPopulater : CsvPopulater<TipoActuacion>
    {
    }
}
