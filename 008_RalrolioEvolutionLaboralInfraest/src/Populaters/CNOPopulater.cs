using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Plain CSV load of the occupation codes (CNO), after their groups.
    /// </summary>
    internal class CNOPopulater : CsvPopulater<CodigoCNO>
    {
    }
}
