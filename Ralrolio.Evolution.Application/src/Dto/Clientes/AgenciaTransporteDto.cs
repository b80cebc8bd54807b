using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    /// <summary>
    /// A carrier: a third party that transports the goods.
    /// </summary>
    [MapFrom(typeof(AgenciaTransporte))]
    public class AgenciaTransporteDto : TerceroDto
    {
    }
}
