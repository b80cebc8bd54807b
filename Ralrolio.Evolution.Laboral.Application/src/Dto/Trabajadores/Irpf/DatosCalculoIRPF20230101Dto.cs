/*
 * Inherits the whole 20220101 IRPF calculation and changes only RENCEME, which becomes true when
 * the worker has income from Ceuta or Melilla, or from La Palma.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

    [MapFromAttribute(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20230101Dto : DatosCalculoIRPF20220101Dto
    {
        public DatosCalculoIRPF20230101Dto() : base () { }

        protected override void SetRENCEME(FichaDto ficha)
        {
            RENCEME = ficha.DatosIrpf.RendimientosCeutaMelilla
                    || ficha.DatosIrpf.RendimientosLaPalma;
        }
    }
}
