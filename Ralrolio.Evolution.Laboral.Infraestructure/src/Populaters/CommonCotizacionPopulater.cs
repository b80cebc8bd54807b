using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Plain CSV load of the rows of the file.
    /// </summary>
    internal class CommonCotizacionPopulater : CsvPopulater<CommonCotizacion>
    {
    }
}
