using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DatosParte;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Plain CSV load of the work-accident coding table.
    /// </summary>
    internal class ComoSeHaLesionadoPopulater : CsvPopulater<ComoSeHaLesionado>
    {
    }
}
