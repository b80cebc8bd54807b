using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Mantenimiento de epígrafes.
    /// </summary>
    public interface IEpigrafeService : IBaseService<EpigrafeDto>
    {
    }
}
