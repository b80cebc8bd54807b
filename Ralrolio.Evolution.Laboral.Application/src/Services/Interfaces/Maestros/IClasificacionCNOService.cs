using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// Mantenimiento de Clasificaciones nacionales de ocupaciones (CNO).
    /// </summary>
    public interface IClasificacionCNOService : IBaseService<ClasificacionCNODto>
    {
    }
}
