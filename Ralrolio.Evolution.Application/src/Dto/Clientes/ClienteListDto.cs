/*
 * Inherits every list field and the display text from TerceroListDto without adding or overriding
 * anything.
 */
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    public class ClienteListDto : TerceroListDto
    {
    }
}
