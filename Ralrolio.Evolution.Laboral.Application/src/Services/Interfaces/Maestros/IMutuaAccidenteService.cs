using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Mantenimiento de Mutuas de accidentes de trabajo.
    /// </summary>
    public interface IMutuaAccidenteService : IBaseService<MutuaAccidenteDto>
    {
    }
}
