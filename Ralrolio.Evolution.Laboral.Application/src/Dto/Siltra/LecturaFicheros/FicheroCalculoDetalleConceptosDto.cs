/*
 * One row of a read calculation file's per-concept breakdown: the concept with its base, worker,
 * employer and total quota amounts. The amounts are nullable, so a missing figure stays distinct
 * from zero.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    using Caliburn.Micro;

    public class FicheroCalculoDetalleConceptosDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        private string concepto;
        public string Concepto { get => concepto; set { if (concepto != value) { concepto = value; NotifyOfPropertyChange("Concepto"); } } }

        /// <summary>
        /// Setters compare nullable decimals, so going from null to 0 counts as a change and
        /// notifies. Going from 1.0 to 1.00 compares equal, so it raises nothing and keeps the
        /// earlier value.
        /// </summary>
        private decimal? importeBase;
        public decimal? ImporteBase { get => importeBase; set { if (importeBase != value) { importeBase = value; NotifyOfPropertyChange("ImporteBase"); } } }

        private decimal? importeCuotaTrabajador;
        public decimal? ImporteCuotaTrabajador { get => importeCuotaTrabajador; set { if (importeCuotaTrabajador != value) { importeCuotaTrabajador = value; NotifyOfPropertyChange("ImporteCuotaTrabajador"); } } }

        private decimal? importeCuotaEmpresarial;
        public decimal? ImporteCuotaEmpresarial { get => importeCuotaEmpresarial; set { if (importeCuotaEmpresarial != value) { importeCuotaEmpresarial = value; NotifyOfPropertyChange("ImporteCuotaEmpresarial"); } } }

        private decimal? importeCuotaTotal;
        public decimal? ImporteCuotaTotal { get => importeCuotaTotal; set { if (importeCuotaTotal != value) { importeCuotaTotal = value; NotifyOfPropertyChange("ImporteCuotaTotal"); } } }
    }
}
