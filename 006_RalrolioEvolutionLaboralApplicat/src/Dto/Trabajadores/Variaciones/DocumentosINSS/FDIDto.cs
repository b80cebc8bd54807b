using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    [MapFrom(typeof(FDI))]
    public class FDIDto : BaseDto
    {
    }
}
