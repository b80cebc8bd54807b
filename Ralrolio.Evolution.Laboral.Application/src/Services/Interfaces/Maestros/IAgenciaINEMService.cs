using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Mantenimiento de Oficinas de empleo (INEM).
    /// </summary>
    public interface IAgenciaINEMService : IBaseService<AgenciaINEMDto>
    {
    }
}
