using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters.Facturacion.Articulos
{
    /// <summary>
    /// Populater de los tipos de asignación
    /// </summary>
    internal class TipoAsignacionPopulater : CsvPopulater<TipoAsignacion>
    {
    }
}
