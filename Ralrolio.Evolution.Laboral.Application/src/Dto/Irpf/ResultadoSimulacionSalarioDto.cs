/*
 * Carries the figures of a salary simulation: gross and net annual pay, IRPF withholding, social
 * security contributions, the withholding rate and net monthly pay over twelve payments.
 */
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Irpf
{
    public class ResultadoSimulacionSalarioDto : BaseDto
    {
        public decimal SalarioBrutoAnual { get; set; }
        public decimal RetencionesIRPF { get; set; }
        public decimal CuotasSeguridadSocial { get; set; }
        public decimal SalarioNetoAnual { get; set; }
        public decimal TipoRetencion { get; set; }
        public decimal SalarioNetoMensual12Pagas { get; set; }
    }
}
