using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// The qualifiers of a street number (bis, duplicate ...).
    /// </summary>
    public interface ICalificacionNumeroService : IBaseService<CalificacionNumeroDto>
    {
    }
}
