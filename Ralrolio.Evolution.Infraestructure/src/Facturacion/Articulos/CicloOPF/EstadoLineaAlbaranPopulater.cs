using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters.Facturacion.Articulos.CicloOPF
{
    /// <summary>
    /// Populater de los estados de las líneas de un albarán
    /// </summary>
    internal class EstadoLineaAlbaranPopulater : CsvPopulater<EstadoLineaAlbaran>
    {
    }
}
