using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Bancos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Bancos
{
    /// <summary>
    /// The banks.
    /// </summary>
    public interface IBancoService : IBaseService<BancoDto>
    {
    }
}
