using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Mantenimiento de las líneas de códigos de OpenBudget.
    /// </summary>
    public interface ILineaCodigoOpenBudgetService : IBaseService<LineaCodigosOpenBudgetDto>
    {
    }
}
