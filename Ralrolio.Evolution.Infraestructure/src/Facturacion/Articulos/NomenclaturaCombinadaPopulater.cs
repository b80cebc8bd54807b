using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters.Facturacion.Articulos
{
    /// <summary>
    /// Populater de las nomenclaturas combinadas de comercio exterior
    /// </summary>
    internal class NomenclaturaCombinadaPopulater : CsvPopulater<NomenclaturaCombinada>
    {
    }
}
