using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// The kinds of street number.
    /// </summary>
    public interface ITipoNumeroService : IBaseService<TipoNumeroDto>
    {
    }
}
