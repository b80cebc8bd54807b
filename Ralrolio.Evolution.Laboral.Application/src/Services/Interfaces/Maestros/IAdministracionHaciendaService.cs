using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Mantenimiento de Administraciones de Hacienda.
    /// </summary>
    public interface IAdministracionHaciendaService : IBaseService<AdministracionHaciendaDto>
    {
    }
}
