using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters.Facturacion.Articulos
{
    /// <summary>
    /// Populater de los regímenes estadísticos
    /// </summary>
    internal class RegimenEstadisticoPopulater : CsvPopulater<RegimenEstadistico>
    {
    }
}
