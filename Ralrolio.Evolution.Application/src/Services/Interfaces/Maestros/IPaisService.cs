using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// The countries.
    /// </summary>
    public interface IPaisService : IBaseService<PaisDto>
    {
    }
}
