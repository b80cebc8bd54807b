using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters.Facturacion.Articulos
{
    /// <summary>
    /// Populater de las naturalezas de transacción
    /// </summary>
    internal class NaturalezaTransaccionPopulater : CsvPopulater<NaturalezaTransaccion>
    {
    }
}
