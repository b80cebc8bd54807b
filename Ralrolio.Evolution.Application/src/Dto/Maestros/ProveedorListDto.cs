using Ralrolio.Evolution.Application.Dto.Clientes;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// A supplier as the lists show it; it adds nothing to TerceroListDto.
    /// </summary>
    public class ProveedorListDto : TerceroListDto
    {
    }
}
