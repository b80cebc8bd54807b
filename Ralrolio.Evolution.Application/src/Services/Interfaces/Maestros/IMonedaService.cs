using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// The currencies.
    /// </summary>
    public interface IMonedaService : IBaseService<MonedaDto>
    {
    }
}
