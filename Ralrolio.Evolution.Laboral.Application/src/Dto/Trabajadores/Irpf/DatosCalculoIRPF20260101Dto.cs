/*
 * Maps from DatosCalculoIRPF and inherits the RENCEME rule and the regularization of
 * DatosCalculoIRPF20251127Dto unchanged.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20260101Dto : DatosCalculoIRPF20251127Dto
    {
        public DatosCalculoIRPF20260101Dto()
            : base()
        {
        }
    }
}
