using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters.Facturacion.Articulos
{
    /// <summary>
    /// Populater de las tablas de aplicación de un artículo
    /// </summary>
    internal class TablaAplicacionArticuloPopulater : CsvPopulater<TablaAplicacionArticulo>
    {
    }
}
