using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Mantenimiento de Fórmulas de cálculo.
    /// </summary>
    public interface IFormulaService : IBaseService<FormulaDto>
    {
    }
}
