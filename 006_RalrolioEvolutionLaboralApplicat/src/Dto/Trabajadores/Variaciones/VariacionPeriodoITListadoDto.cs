using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones
{
    public class VariacionPeriodoITListadoDto : BaseDto
    {
    }
}
