using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters.Facturacion.Articulos
{
    /// <summary>
    /// Populater de las categorías de la clasificación ABC
    /// </summary>
    internal class ABCPopulater : CsvPopulater<ABC>
    {
    }
}
