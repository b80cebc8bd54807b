using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    /// <summary>
    /// The languages.
    /// </summary>
    public interface IIdiomaService : IBaseService<IdiomaDto>
    {
    }
}
