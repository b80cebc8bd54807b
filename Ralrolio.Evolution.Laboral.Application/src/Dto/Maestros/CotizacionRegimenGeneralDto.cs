/*
 * A transfer object for general-regime contribution data, tagged for mapping from the
 * CotizacionRegimenGeneral entity and built on CommonCotizacionDto, whose NotifyOfPropertyChange
 * it calls. Most contribution items come as a company share and a worker share, each held in a
 * private field, plus a read-only Total that adds the two on every read. Each share setter raises
 * a notification for itself and then for the Total, so anything bound to the Total hears about
 * changes even though the Total has no setter. The rest are plain auto-properties or two nullable
 * coefficients that notify only when their value actually changes.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;
using System.ComponentModel.DataAnnotations;


namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(CotizacionRegimenGeneral))]
    public class CotizacionRegimenGeneralDto:CommonCotizacionDto
    {
        /// <summary>
        /// Backing fields for the company/worker share pairs; each pair feeds one computed Total
        /// property, and no total is stored anywhere.
        /// </summary>
        private decimal cotizacionAdicionalJubilacionBomberosEmpresa;
        private decimal cotizacionAdicionalJubilacionBomberosTrabajador;

        private decimal representantesComercioContingenciasComunesEmpresa;
        private decimal representantesComercioContingenciasComunesTrabajador;

        private decimal representantesComercioDesempleoContratosIndefinidosEmpresa;
        private decimal representantesComercioDesempleoContratosIndefinidosTrabajador;
        /// <summary>
        /// These two pairs follow the same share/Total pattern as the pairs around them, even
        /// though their names lack the Representantes prefix.
        /// </summary>
        private decimal comercioDesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa;
        private decimal comercioDesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador;
        private decimal comercioDesempleoContratosDuracionDeterminadaTiempoParcialEmpresa;
        private decimal comercioDesempleoContratosDuracionDeterminadaTiempoParcialTrabajador;

        private decimal representantesComercioFormacionProfesionalEmpresa;
        private decimal representantesComercioFormacionProfesionalTrabajador;

        private decimal representantesComercioFondoGarantiaSalarialEmpresa;
        private decimal representantesComercioFondoGarantiaSalarialTrabajador;

        private decimal representantesComercioHorasExtraNormalesEmpresa;
        private decimal representantesComercioHorasExtraNormalesTrabajador;

        private decimal representantesComercioHorasExtraEstructuralesEmpresa;
        private decimal representantesComercioHorasExtraEstructuralesTrabajador;

        /// <summary>
        /// Nullable, so null (not set) stays distinct from an explicit zero coefficient; every
        /// other field here defaults to 0.
        /// </summary>
        private decimal? coeficienteCotizacionLunesViernes;
        private decimal? coeficienteCotizacionLunesSabado;

        /// <summary>
        /// Sets no values of its own, so a new instance starts with every decimal at 0 and both
        /// nullable coefficients at null until mapping or binding fills them.
        /// </summary>
        public CotizacionRegimenGeneralDto()
            : base()
        {
        }

        #region Properties

        /// <summary>
        /// Range(0, 100) is a DataAnnotations rule checked by whatever validates the object; the
        /// setter itself stores any value, including negatives or values above 100.
        /// </summary>
        [Range(0, 100)]
        public decimal CotizacionAdicionalJubilacionBomberosEmpresa
        {
            get { return cotizacionAdicionalJubilacionBomberosEmpresa; }
            set
            {
                // The field is written before the notifications so that listeners reading the
                // property, or the Total, during the notification already see the new value.
                cotizacionAdicionalJubilacionBomberosEmpresa = value;
                NotifyOfPropertyChange(() => CotizacionAdicionalJubilacionBomberosEmpresa);
                // The Total has no setter of its own, so this is the only way a change to the
                // company share reaches views bound to the Total.
                NotifyOfPropertyChange(() => CotizacionAdicionalJubilacionBomberosTotal);
            }
        }

        [Range(0, 100)]
        public decimal CotizacionAdicionalJubilacionBomberosTrabajador
        {
            get { return cotizacionAdicionalJubilacionBomberosTrabajador; }
            set
            {
                cotizacionAdicionalJubilacionBomberosTrabajador = value;
                NotifyOfPropertyChange(() => CotizacionAdicionalJubilacionBomberosTrabajador);
                // Without this second notification, the Total would show a stale sum after the
                // worker share changes.
                NotifyOfPropertyChange(() => CotizacionAdicionalJubilacionBomberosTotal);
            }
        }

        /// <summary>
        /// The Range applies to the sum, so two shares that each pass validation can still fail
        /// here, e.g. 60 + 50 = 110.
        /// </summary>
        [Range(0, 100)]
        public decimal CotizacionAdicionalJubilacionBomberosTotal
        {
            // Recomputed on every read from the two public getters, e.g. 4.5 company + 1.0 worker
            // gives 5.5; nothing is cached, so it always reflects the current shares.
            get { return CotizacionAdicionalJubilacionBomberosEmpresa + CotizacionAdicionalJubilacionBomberosTrabajador; }
        }

        /// <summary>
        /// From here to the commerce representative pairs, properties are plain auto-properties:
        /// setting them raises no change notification and touches no total.
        /// </summary>
        [Range(0, 100)]
        public decimal PorcentajeRegimenGeneralTrabajadorExceptoITSanitariaFarmaceutica { get; set; }

        [Range(0, 100)]
        public decimal PorcentajeRegimenGeneralTrabajadorExceptoIT { get; set; }

        /// <summary>
        /// No Range attribute, so any decimal value, including a negative one, passes validation
        /// for these coefficients.
        /// </summary>
        public decimal CoeficienteEmpresasExcluidasContingenciaITEmpresa { get; set; }

        public decimal CoeficienteEmpresasExcluidasContingenciaITTrabajador { get; set; }

        public decimal CoeficienteFuncionariosAdministracionLocalIntegradosRegimenGeneralEmpresa { get; set; }

        public decimal CoeficienteFuncionariosAdministracionLocalIntegradosRegimenGeneralTrabajador { get; set; }

        /// <summary>
        /// An amount rather than a percentage, so it is left without a Range limit.
        /// </summary>
        public decimal CompensacionAsistenciaSanitariaEmpresa { get; set; }

        [Range(0, 100)]
        public decimal PorcentajeCotizacionEmpresaModeloFLC { get; set; }

        /// <summary>
        /// These four daily quotas carry no Range, so validation does not limit their size.
        /// </summary>
        public decimal CuotaDiariaFondoGeneralJornadaCompleta { get; set; }
        public decimal CuotaDiariaFondoEspecialJornadaCompleta { get; set; }
        public decimal CuotaDiariaFondoGeneralJornadaReducida { get; set; }
        public decimal CuotaDiariaFondoEspecialJornadaReducida { get; set; }

        [Range(0, 100)]
        public decimal PorcentajeCotizacionEmpresaModeloFPHIB { get; set; }

        [Range(0, 100)]
        public decimal PorcentajeCotizacionEmpresaModeloFPHIBEspecial { get; set; }

        /// <summary>
        /// The three reduction coefficients are independent values; nothing in this class combines
        /// them or relates them to the percentages.
        /// </summary>
        public decimal CoeficienteReductorEnfermedadComunaccidenteNoLaboral { get; set; }

        public decimal CoeficienteReductorHonorariosMedicosSeguridadSocial { get; set; }

        public decimal CoeficienteReductorHonorariosMedicosEmpresa { get; set; }

        /// <summary>
        /// Each commerce representative item below repeats the same three-member pattern: two
        /// notifying share setters and a computed Total.
        /// </summary>
        [Range(0, 100)]
        public decimal RepresentantesComercioContingenciasComunesEmpresa
        {
            get { return representantesComercioContingenciasComunesEmpresa; }
            set
            {
                representantesComercioContingenciasComunesEmpresa = value;
                NotifyOfPropertyChange(() => RepresentantesComercioContingenciasComunesEmpresa);
                // The Total has to be named explicitly because it has no setter that could raise
                // its own notification.
                NotifyOfPropertyChange(() => RepresentantesComercioContingenciasComunesTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioContingenciasComunesTrabajador
        {
            get { return representantesComercioContingenciasComunesTrabajador; }
            set
            {
                representantesComercioContingenciasComunesTrabajador = value;
                NotifyOfPropertyChange(() => RepresentantesComercioContingenciasComunesTrabajador);
                NotifyOfPropertyChange(() => RepresentantesComercioContingenciasComunesTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioContingenciasComunesTotal
        {
            // Sum of the two common-contingency shares, e.g. 20 + 4 = 24.
            get { return RepresentantesComercioContingenciasComunesEmpresa + RepresentantesComercioContingenciasComunesTrabajador; }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioDesempleoContratosIndefinidosEmpresa
        {
            get { return representantesComercioDesempleoContratosIndefinidosEmpresa; }
            set
            {
                representantesComercioDesempleoContratosIndefinidosEmpresa = value;
                NotifyOfPropertyChange(() => RepresentantesComercioDesempleoContratosIndefinidosEmpresa);
                NotifyOfPropertyChange(() => RepresentantesComercioDesempleoContratosIndefinidosTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioDesempleoContratosIndefinidosTrabajador
        {
            get { return representantesComercioDesempleoContratosIndefinidosTrabajador; }
            set
            {
                representantesComercioDesempleoContratosIndefinidosTrabajador = value;
                NotifyOfPropertyChange(() => RepresentantesComercioDesempleoContratosIndefinidosTrabajador);
                NotifyOfPropertyChange(() => RepresentantesComercioDesempleoContratosIndefinidosTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioDesempleoContratosIndefinidosTotal
        {
            // Computed on read like the other totals; a change to either unemployment share for
            // indefinite contracts is announced through the two setters above.
            get { return RepresentantesComercioDesempleoContratosIndefinidosEmpresa + RepresentantesComercioDesempleoContratosIndefinidosTrabajador; }
        }

        [Range(0, 100)]
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa
        {
            get { return comercioDesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa; }
            set
            {
                comercioDesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa = value;
                NotifyOfPropertyChange(() => ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa);
                NotifyOfPropertyChange(() => ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoTotal);
            }
        }

        [Range(0, 100)]
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador
        {
            get { return comercioDesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador; }
            set
            {
                comercioDesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador = value;
                NotifyOfPropertyChange(() => ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador);
                NotifyOfPropertyChange(() => ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoTotal);
            }
        }

        [Range(0, 100)]
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoTotal
        {
            // Full-time fixed-term total, e.g. 6.7 company + 1.6 worker = 8.3.
            get { return ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoEmpresa + ComercioDesempleoContratosDuracionDeterminadaTiempoCompletoTrabajador; }
        }

        [Range(0, 100)]
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoParcialEmpresa
        {
            get { return comercioDesempleoContratosDuracionDeterminadaTiempoParcialEmpresa; }
            set
            {
                comercioDesempleoContratosDuracionDeterminadaTiempoParcialEmpresa = value;
                NotifyOfPropertyChange(() => ComercioDesempleoContratosDuracionDeterminadaTiempoParcialEmpresa);
                // Only the part-time Total is notified here; the full-time total depends on other
                // fields and is not affected.
                NotifyOfPropertyChange(() => ComercioDesempleoContratosDuracionDeterminadaTiempoParcialTotal);
            }
        }

        [Range(0, 100)]
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoParcialTrabajador
        {
            get { return comercioDesempleoContratosDuracionDeterminadaTiempoParcialTrabajador; }
            set
            {
                comercioDesempleoContratosDuracionDeterminadaTiempoParcialTrabajador = value;
                NotifyOfPropertyChange(() => ComercioDesempleoContratosDuracionDeterminadaTiempoParcialTrabajador);
                NotifyOfPropertyChange(() => ComercioDesempleoContratosDuracionDeterminadaTiempoParcialTotal);
            }
        }

        [Range(0, 100)]
        public decimal ComercioDesempleoContratosDuracionDeterminadaTiempoParcialTotal
        {
            // Kept separate from the full-time total, so the two contract kinds can carry
            // different rates.
            get { return ComercioDesempleoContratosDuracionDeterminadaTiempoParcialEmpresa + ComercioDesempleoContratosDuracionDeterminadaTiempoParcialTrabajador; }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioFormacionProfesionalEmpresa
        {
            get { return representantesComercioFormacionProfesionalEmpresa; }
            set
            {
                representantesComercioFormacionProfesionalEmpresa = value;
                NotifyOfPropertyChange(() => RepresentantesComercioFormacionProfesionalEmpresa);
                // Same pattern for vocational training: the field is written, then this property
                // is notified, then the training Total.
                NotifyOfPropertyChange(() => RepresentantesComercioFormacionProfesionalTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioFormacionProfesionalTrabajador
        {
            get { return representantesComercioFormacionProfesionalTrabajador; }
            set
            {
                representantesComercioFormacionProfesionalTrabajador = value;
                NotifyOfPropertyChange(() => RepresentantesComercioFormacionProfesionalTrabajador);
                NotifyOfPropertyChange(() => RepresentantesComercioFormacionProfesionalTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioFormacionProfesionalTotal
        {
            // Sum of the two training shares; each share has its own 0–100 check, and the sum has
            // a separate one.
            get { return RepresentantesComercioFormacionProfesionalEmpresa + RepresentantesComercioFormacionProfesionalTrabajador; }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioFondoGarantiaSalarialEmpresa
        {
            get { return representantesComercioFondoGarantiaSalarialEmpresa; }
            set
            {
                representantesComercioFondoGarantiaSalarialEmpresa = value;
                NotifyOfPropertyChange(() => RepresentantesComercioFondoGarantiaSalarialEmpresa);
                // Notifies the wage guarantee fund Total because that Total is derived from this
                // field.
                NotifyOfPropertyChange(() => RepresentantesComercioFondoGarantiaSalarialTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioFondoGarantiaSalarialTrabajador
        {
            get { return representantesComercioFondoGarantiaSalarialTrabajador; }
            set
            {
                representantesComercioFondoGarantiaSalarialTrabajador = value;
                NotifyOfPropertyChange(() => RepresentantesComercioFondoGarantiaSalarialTrabajador);
                NotifyOfPropertyChange(() => RepresentantesComercioFondoGarantiaSalarialTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioFondoGarantiaSalarialTotal
        {
            // A worker share of 0 leaves the Total equal to the company share alone, e.g. 0.2 + 0
            // = 0.2.
            get { return RepresentantesComercioFondoGarantiaSalarialEmpresa + RepresentantesComercioFondoGarantiaSalarialTrabajador; }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioHorasExtraNormalesEmpresa
        {
            get { return representantesComercioHorasExtraNormalesEmpresa; }
            set
            {
                representantesComercioHorasExtraNormalesEmpresa = value;
                NotifyOfPropertyChange(() => RepresentantesComercioHorasExtraNormalesEmpresa);
                // Normal overtime has its own pair and Total, separate from the structural
                // overtime pair that follows.
                NotifyOfPropertyChange(() => RepresentantesComercioHorasExtraNormalesTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioHorasExtraNormalesTrabajador
        {
            get { return representantesComercioHorasExtraNormalesTrabajador; }
            set
            {
                representantesComercioHorasExtraNormalesTrabajador = value;
                NotifyOfPropertyChange(() => RepresentantesComercioHorasExtraNormalesTrabajador);
                NotifyOfPropertyChange(() => RepresentantesComercioHorasExtraNormalesTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioHorasExtraNormalesTotal
        {
            // Sum of the two normal overtime shares, read fresh each time.
            get { return RepresentantesComercioHorasExtraNormalesEmpresa + RepresentantesComercioHorasExtraNormalesTrabajador; }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioHorasExtraEstructuralesEmpresa
        {
            get { return representantesComercioHorasExtraEstructuralesEmpresa; }
            set
            {
                representantesComercioHorasExtraEstructuralesEmpresa = value;
                NotifyOfPropertyChange(() => RepresentantesComercioHorasExtraEstructuralesEmpresa);
                // Same two-step notification as the other shares, first this property, then the
                // structural overtime Total.
                NotifyOfPropertyChange(() => RepresentantesComercioHorasExtraEstructuralesTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioHorasExtraEstructuralesTrabajador
        {
            get { return representantesComercioHorasExtraEstructuralesTrabajador; }
            set
            {
                representantesComercioHorasExtraEstructuralesTrabajador = value;
                NotifyOfPropertyChange(() => RepresentantesComercioHorasExtraEstructuralesTrabajador);
                NotifyOfPropertyChange(() => RepresentantesComercioHorasExtraEstructuralesTotal);
            }
        }

        [Range(0, 100)]
        public decimal RepresentantesComercioHorasExtraEstructuralesTotal
        {
            // Structural overtime total, e.g. 12 + 2 = 14, which passes the 0–100 rule, while 90 +
            // 20 would not.
            get { return RepresentantesComercioHorasExtraEstructuralesEmpresa + RepresentantesComercioHorasExtraEstructuralesTrabajador; }
        }

        /// <summary>
        /// Minimum and maximum limits are independent auto-properties; no check here keeps the
        /// minimum at or below the maximum.
        /// </summary>
        public decimal LimiteCotizacionContingenciasComunesMinimo { get; set; }

        public decimal LimiteCotizacionContingenciasComunesMaximo { get; set; }
        public decimal LimiteCotizacionAccidentesTrabajoMinimo { get; set; }
        public decimal LimiteCotizacionAccidentesTrabajoMaximo { get; set; }

        /// <summary>
        /// The two textile sector percentages are plain auto-properties with only the 0–100 rule.
        /// </summary>
        [Range(0, 100)]
        public decimal IndustriasTextilesSectorLanero { get; set; }

        [Range(0, 100)]
        public decimal IndustriasTextilesSectorSedero { get; set; }

        /// <summary>
        /// Single company and worker percentages with no computed total and no change
        /// notifications, unlike the paired items above.
        /// </summary>
        [Range(0, 100)]
        public decimal PorcentajeCotizacionEmpresa { get; set; }

        [Range(0, 100)]
        public decimal PorcentajeCotizacionTrabajador { get; set; }

        /// <summary>
        /// An amount rather than a percentage, so it has no Range limit; the two reduction
        /// coefficients after it likewise accept any decimal.
        /// </summary>
        public decimal BaseCotizacionTrabajador { get; set; }
        public decimal CoeficienteReductorEmpresa { get; set; }
        public decimal CoeficienteReductorTrabajador { get; set; }

        /// <summary>
        /// Daily exempt amounts split by overnight stay and by Spain versus abroad; these are
        /// amounts, so no Range applies.
        /// </summary>
        public decimal ImporteDiarioExentoCotizacionPernoctaEspaña { get; set; }
        public decimal ImporteDiarioExentoCotizacionPernoctaExtranjero { get; set; }
        public decimal ImporteDiarioExentoCotizacionNoPernoctaEspaña { get; set; }
        public decimal ImporteDiarioExentoCotizacionNoPernoctaExtranjero { get; set; }

        /// <summary>
        /// Unlike the share setters, this setter compares with the stored value first, so assigning
        /// the same value raises no notification.
        /// </summary>
        public decimal? CoeficienteCotizacionLunesViernes
        {
            get { return coeficienteCotizacionLunesViernes; }
            set
            {
                // The lifted comparison on decimal? treats null and null as equal, so nothing
                // happens; null versus 0 counts as different, so clearing a 0 to null, or the
                // reverse, is stored and notified.
                if (value != coeficienteCotizacionLunesViernes)
                {
                    coeficienteCotizacionLunesViernes = value;
                    NotifyOfPropertyChange(() => CoeficienteCotizacionLunesViernes);
                }
            }
        }

        /// <summary>
        /// Same change-only notification as the Monday-to-Friday coefficient, and it affects no
        /// other property.
        /// </summary>
        public decimal? CoeficienteCotizacionLunesSabado
        {
            get { return coeficienteCotizacionLunesSabado; }
            set
            {
                // Only a real change, e.g. 1.0 to 1.2 or a value to null, reaches the store and
                // the notification.
                if (value != coeficienteCotizacionLunesSabado)
                {
                    coeficienteCotizacionLunesSabado = value;
                    NotifyOfPropertyChange(() => CoeficienteCotizacionLunesSabado);
                }
            }
        }
        #endregion
    }
}
