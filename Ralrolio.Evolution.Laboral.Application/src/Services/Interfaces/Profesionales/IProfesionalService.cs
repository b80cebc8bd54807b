using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales
{
    /// <summary>
    /// Mantenimiento de profesionales.
    /// </summary>
    public interface IProfesionalService : IBaseService<ProfesionalDto>
    {
    }
}
