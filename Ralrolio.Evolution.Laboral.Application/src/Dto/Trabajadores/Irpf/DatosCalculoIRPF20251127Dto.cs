/*
 * Widens the RENCEME rule so that either RendimientosCeutaMelilla or RendimientosLaPalma sets it,
 * and keeps the inherited regularization.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoIRPF))]
    public class DatosCalculoIRPF20251127Dto : DatosCalculoIRPF20250101Dto
    {
        public DatosCalculoIRPF20251127Dto()
            : base()
        {
        }

        protected override void SetRENCEME(FichaDto ficha)
        {
            // Either flag being true makes RENCEME true, which skips the residency branches for
            // IMPORTEREG.
            RENCEME = ficha.DatosIrpf.RendimientosCeutaMelilla || ficha.DatosIrpf.RendimientosLaPalma;
        }
    }
}
