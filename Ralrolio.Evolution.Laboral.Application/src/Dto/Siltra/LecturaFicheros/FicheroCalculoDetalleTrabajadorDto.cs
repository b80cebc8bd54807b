/*
 * One worker row of a read calculation file: identification, contract, contribution group,
 * occupation, tramo and concept. For each amount (base, worker quota, employer quota, total quota)
 * it stores the file figure, the matching payroll figure and, except for the total's payroll
 * figure, a tooltip text. Every setter raises a notification named after its property only when
 * the value differs, so bindings refresh on real changes alone.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    using Caliburn.Micro;

    public class FicheroCalculoDetalleTrabajadorDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        /// <summary>
        /// String setters compare ordinally and case-sensitively, so changing only the letter case
        /// still counts as a change and notifies.
        /// </summary>
        private string naf;
        public string Naf { get => naf; set { if (naf != value) { naf = value; NotifyOfPropertyChange("Naf"); } } }

        private string trabajador;
        public string Trabajador { get => trabajador; set { if (trabajador != value) { trabajador = value; NotifyOfPropertyChange("Trabajador"); } } }

        private string codigoContrato;
        public string CodigoContrato { get => codigoContrato; set { if (codigoContrato != value) { codigoContrato = value; NotifyOfPropertyChange("CodigoContrato"); } } }

        private string grupoCotizacion;
        public string GrupoCotizacion { get => grupoCotizacion; set { if (grupoCotizacion != value) { grupoCotizacion = value; NotifyOfPropertyChange("GrupoCotizacion"); } } }

        private string ocupacion;
        public string Ocupacion { get => ocupacion; set { if (ocupacion != value) { ocupacion = value; NotifyOfPropertyChange("Ocupacion"); } } }

        private string tramo;
        public string Tramo { get => tramo; set { if (tramo != value) { tramo = value; NotifyOfPropertyChange("Tramo"); } } }

        private string concepto;
        public string Concepto { get => concepto; set { if (concepto != value) { concepto = value; NotifyOfPropertyChange("Concepto"); } } }

        /// <summary>
        /// The file base and the payroll base sit side by side so they can be compared. Both are
        /// nullable, so an absent figure is null, not 0, and a null-to-0 assignment notifies.
        /// Decimal equality ignores scale: assigning 100.00 over 100.0 raises nothing and keeps
        /// 100.0.
        /// </summary>
        private decimal? importeBase;
        public decimal? ImporteBase { get => importeBase; set { if (importeBase != value) { importeBase = value; NotifyOfPropertyChange("ImporteBase"); } } }

        private decimal? importeBaseEnNomina;
        public decimal? ImporteBaseEnNomina { get => importeBaseEnNomina; set { if (importeBaseEnNomina != value) { importeBaseEnNomina = value; NotifyOfPropertyChange("ImporteBaseEnNomina"); } } }

        /// <summary>
        /// Free text shown with the base pair. Nothing in this class builds it, so whoever fills
        /// the row must set it.
        /// </summary>
        private string toolTipBase;
        public string ToolTipBase { get => toolTipBase; set { if (toolTipBase != value) { toolTipBase = value; NotifyOfPropertyChange("ToolTipBase"); } } }


        /// <summary>
        /// The worker quota follows the same pairing as the base: the file figure, then the payroll
        /// figure, then its tooltip.
        /// </summary>
        private decimal? importeCuotaTrabajador;
        public decimal? ImporteCuotaTrabajador { get => importeCuotaTrabajador; set { if (importeCuotaTrabajador != value) { importeCuotaTrabajador = value; NotifyOfPropertyChange("ImporteCuotaTrabajador"); } } }

        private decimal? importeCuotaTrabajadorEnNomina;
        public decimal? ImporteCuotaTrabajadorEnNomina { get => importeCuotaTrabajadorEnNomina; set { if (importeCuotaTrabajadorEnNomina != value) { importeCuotaTrabajadorEnNomina = value; NotifyOfPropertyChange("ImporteCuotaTrabajadorEnNomina"); } } }

        private string toolTipCuotaTrabajador;
        public string ToolTipCuotaTrabajador { get => toolTipCuotaTrabajador; set { if (toolTipCuotaTrabajador != value) { toolTipCuotaTrabajador = value; NotifyOfPropertyChange("ToolTipCuotaTrabajador"); } } }

        /// <summary>
        /// The employer quota is stored independently of the worker quota. Nothing here derives one
        /// from the other.
        /// </summary>
        private decimal? importeCuotaEmpresarial;
        public decimal? ImporteCuotaEmpresarial { get => importeCuotaEmpresarial; set { if (importeCuotaEmpresarial != value) { importeCuotaEmpresarial = value; NotifyOfPropertyChange("ImporteCuotaEmpresarial"); } } }

        private decimal? importeCuotaEmpresarialEnNomina;
        public decimal? ImporteCuotaEmpresarialEnNomina { get => importeCuotaEmpresarialEnNomina; set { if (importeCuotaEmpresarialEnNomina != value) { importeCuotaEmpresarialEnNomina = value; NotifyOfPropertyChange("ImporteCuotaEmpresarialEnNomina"); } } }

        private string toolTipCuotaEmpresarial;
        public string ToolTipCuotaEmpresarial { get => toolTipCuotaEmpresarial; set { if (toolTipCuotaEmpresarial != value) { toolTipCuotaEmpresarial = value; NotifyOfPropertyChange("ToolTipCuotaEmpresarial"); } } }

        /// <summary>
        /// The total's payroll figure is stored, not computed. No code here keeps it equal to the
        /// sum of the worker and employer payroll quotas.
        /// </summary>
        private decimal? importeCuotaTotalEnNomina;
        public decimal? ImporteCuotaTotalEnNomina { get => importeCuotaTotalEnNomina; set { if (importeCuotaTotalEnNomina != value) { importeCuotaTotalEnNomina = value; NotifyOfPropertyChange("ImporteCuotaTotalEnNomina"); } } }

        /// <summary>
        /// The file total is likewise stored as given. With a worker quota of 50 and an employer
        /// quota of 200, this holds whatever was assigned, not necessarily 250.
        /// </summary>
        private decimal? importeCuotaTotal;
        public decimal? ImporteCuotaTotal { get => importeCuotaTotal; set { if (importeCuotaTotal != value) { importeCuotaTotal = value; NotifyOfPropertyChange("ImporteCuotaTotal"); } } }

        private string toolTipCuotaTotal;
        public string ToolTipCuotaTotal { get => toolTipCuotaTotal; set { if (toolTipCuotaTotal != value) { toolTipCuotaTotal = value; NotifyOfPropertyChange("ToolTipCuotaTotal"); } } }
    }
}
