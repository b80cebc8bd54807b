/*
 * Extends the shared contribution record with the agrarian scheme's own figures. These cover
 * separate common-contingency contributions, reduction percentages for group 1 and groups 2 to 11,
 * a coefficient, monthly and daily bases, and maximum and minimum employer quotas per month and
 * per working day.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros {
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

    /// <summary>
    /// Adds no behaviour. Validate still runs BaseCotizacionValidation, and ToString and the
    /// DomainSignature fields Ejercicio, MesInicioAplicacion and Regimen come from BaseCotizacion.
    /// </summary>
    public class CotizacionRegimenAgrario: BaseCotizacion {
        /// <summary>
        /// Initializes a new instance of the <see cref="CotizacionRegimenAgrario"/> class.
        /// </summary>
        protected internal CotizacionRegimenAgrario()
        {
        }

        /// <summary>
        /// These sit beside the inherited ContingenciasComunesEmpresa and
        /// ContingenciasComunesTrabajador as independent values; nothing here relates them.
        /// </summary>
        public decimal CotizacionContingenciasComunesEmpresa { get; set; }

        public decimal CotizacionContingenciasComunesTrabajador { get; set; }

        public decimal CotizacionContingenciasComunesExceptoITEmpresa { get; set; }

        public decimal CotizacionContingenciasComunesExceptoITTrabajador { get; set; }

        public decimal PorcentajeReduccionContingenciasComunesGrupo1 { get; set; }
        public decimal PorcentajeReduccionContingenciasComunesGrupo2a11 { get; set; }
        public decimal PorcentajeReduccionITContingenciasComunesGrupo1 { get; set; }
        public decimal PorcentajeReduccionITContingenciasComunesGrupo2a11 { get; set; }
        public decimal ReduccionDesempleo { get; set; }
        public decimal ReduccionGeneral { get; set; }
        public decimal Coeficiente { get; set; }
        public decimal PorcentajeReduccionBonificacionMayores60 { get; set; }
        public decimal BaseMensual { get; set; }
        public decimal BaseDiaria { get; set; }
        public decimal CuotaEmpresaMaximaMensual { get; set; }
        public decimal CuotaEmpresaMaximaPorJornada { get; set; }
        public decimal CuotaEmpresaMinimaMensual { get; set; }
        public decimal CuotaEmpresaMinimaPorJornada { get; set; }
    }
}
