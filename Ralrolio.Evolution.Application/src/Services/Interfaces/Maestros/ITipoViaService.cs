using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// The kinds of street.
    /// </summary>
    public interface ITipoViaService : IBaseService<TipoViaDto>
    {
    }
}
