/*
 * Computes the social security contributions of a payroll under a training contract in the general
 * regime. Most contributions are fixed amounts read from CotizacionFormacion rather than
 * percentages of a base. For alternance training, AplicaIncrementoCuotaFija adds a percentage on
 * the part of the base above a prorated minimum. OnAplicarPorcentajesDeCotizacion writes the
 * monthly concepts into Nomina, and OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas writes
 * the unused-holiday concepts into a settlement, both through the same private GetCuota helpers.
 * When AplicaTrabajadorPracticasNoRemuneradas holds, worker shares drop to zero and day counts
 * come from VariacionDiasJornadasRealesPracticas. Minimum and maximum monthly bases are prorated
 * from the tariff's minimum of minimums over a 30-day month.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Business;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos {
    /// <summary>
    /// Specialises the general-regime calculation by overriding its base totals, prorated bases,
    /// day counts, minimum and maximum bases and the two contribution hooks; everything else,
    /// including Nomina, DiasCotizados and the percentage properties, is inherited.
    /// </summary>
    public class CalculoNominaRegimenGeneralContratoFormacion : CalculoNominaRegimenGeneral {
        /// <summary>
        /// Bases de cotización
        /// </summary>
        public Evolution.Laboral.Domain.Entities.Maestros.CotizacionRegimenGeneral BasesCotizacion { get; set; }

        /// <summary>
        /// Cotización Formacion
        /// </summary>
        public override CotizacionFormacion CotizacionFormacion => this.BasesCotizacion.CotizacionFormacion;

        /// <summary>
        /// indicadores de calculo
        /// </summary>
        private IndicadoresCalculo IndicadoresCalculo { get; set; }

        #region Métodos heredados

        /// <summary>
        /// El número de días base de calculo del mes
        /// </summary>
        public override decimal DiasMesBases {
            // Fixed divisor for every daily figure in this class whatever the calendar length,
            // e.g. a minimum of minimums of 1200 gives 1200 / 30 = 40 per day, and
            // ObtenerDiasDevengados also clamps 31 practice days to this value.
            get { return 30; }
        }

        /// <summary>
        /// Base de cotización: El cálculo de Base de cotización para contingencias comunes (BCC) total en el mes.
        /// </summary>
        /// <value>Total base de cotización para contingencias comunes (BCC) en el mes.</value>
        public override decimal BCCTotal {
            // Returns the normalized base with no IT or ERE deductions; the monthly calculation
            // uses it as the base for the company CC and MEI contributions, while the worker CC
            // deduction uses BCCTrabajador instead.
            get { return BCCNormalizada; }
        }

        /// <summary>
        /// Base de cotización prorrateada: El cálculo de Base de cotización
        ///  para contingencias comunes (BCC) aplicando los días de alta en la empresa
        /// </summary>
        /// <value>En función de los días de alta, total base de cotización en contingencias comunes (BCC) prorrateado.</value>
        public override decimal BCPDiasAlta {
            get {
                // Starts from the normalized base, subtracts the temporary-incapacity base for all
                // days when an IT calculation exists and the ERE base when positive; e.g. 1200
                // normalized, 400 under IT and no ERE gives 800. No floor is applied, so large
                // deductions can make the result negative.
                var bcp = BCPNormalizada;
                if (this.CalculoPrestacionesIT != null) {
                    bcp -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                if (this.BCPDiasEre > 0) {
                    bcp -= this.BCPDiasEre;
                }

                return bcp;
            }
        }

        /// <summary>
        /// Base de cotización prorrateada: El cálculo de Base de cotización para
        /// contingencias comunes (BCC) aplicando los días de alta en la empresa
        /// </summary>
        /// <value>En función de los días de alta, total base de cotización en contingencias comunes (BCC) prorrateado.</value>
        public override decimal BCCDiasAlta {
            get {
                // Same sequence as BCPDiasAlta but with the CC-side figures: normalized CC base
                // minus the IT CC base for all days, minus BCCDiasEre when positive; e.g. 1500 −
                // 500 − 100 = 900.
                var bcc = BCCNormalizada;
                if (CalculoPrestacionesIT != null) {
                    bcc -= CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }

                if (this.BCCDiasEre > 0) {
                    bcc -= this.BCCDiasEre;
                }

                return bcc;
            }
        }

        /// <summary>
        /// Base de cotización para desempleo prorrateada: El cálculo de Base de cotización 
        /// para desempleo (BCD) aplicando los días de alta en la empresa
        /// </summary>
        /// <value>En función de los días de alta, total base de cotización en desempleo (BCD) prorrateado.</value>
        public override decimal BaseDesempleoDiasAlta {
            get {
                // Starts from the unemployment base of its own, but the amounts subtracted are the
                // BCP-side IT and ERE figures, the same ones BCPDiasAlta subtracts; e.g. 1200
                // normalized, 300 IT and 200 ERE leave 700.
                var bcd = BaseDesempleoNormalizada;
                if (CalculoPrestacionesIT != null) {
                    bcd -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                if (this.BCPDiasEre > 0) {
                    bcd -= this.BCPDiasEre;
                }

                return bcd;
            }
        }

        /// <summary>
        /// Base de cotización para fogasa prorrateada: El cálculo de Base de cotización 
        /// para fogasa (BFG) aplicando los días de alta en la empresa
        /// </summary>
        /// <value>En función de los días de alta, total base de cotización en fogasa (BFG) prorrateado.</value>
        public override decimal BaseFogasaDiasAlta {
            get {
                // Follows the same pattern for the wage guarantee fund base: its own normalized
                // base minus the BCP-side IT amount when an IT calculation exists and minus
                // BCPDiasEre when positive.
                var bfg = BaseFogasaNormalizada;
                if (CalculoPrestacionesIT != null) {
                    bfg -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                if (this.BCPDiasEre > 0) {
                    bfg -= this.BCPDiasEre;
                }

                return bfg;
            }
        }

        /// <summary>
        /// Base de cotización para formación profesional prorrateada: El cálculo de Base de cotización 
        /// para formación profesional (BFP) aplicando los días de alta en la empresa.
        /// </summary>
        /// <value>En función de los días de alta, total base de cotización en formación profesional (BFP) prorrateado.</value>
        public override decimal BaseFormacionProfesionalDiasAlta {
            get {
                // Same pattern again for the vocational training base, subtracting the BCP-side IT
                // and ERE amounts from BaseFormacionProfesionalNormalizada.
                var bfp = BaseFormacionProfesionalNormalizada;
                if (CalculoPrestacionesIT != null) {
                    bfp -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                if (this.BCPDiasEre > 0) {
                    bfp -= this.BCPDiasEre;
                }

                return bfp;
            }
        }

        /// <summary>
        /// Base de cotización por accidente de trabajo total: El cálculo de Base de cotización
        /// por accidente de trabajo (CBC) total en el mes.
        /// </summary>
        /// <value>Total base de cotización por accidente de trabajo (CBC) en el mes.</value>
        public override decimal BCPTotal {
            // Like BCCTotal this is the normalized base without deductions; the monthly IT and IMS
            // company contributions are computed and recorded on it.
            get { return BCPNormalizada; }
        }

        /// <summary>
        /// Base de cotización por desempleo total: El cálculo de Base de cotización
        /// por desempleo (BCD) total en el mes.
        /// </summary>
        /// <value>Total base de cotización por desempleo (BCD) en el mes.</value>
        public override decimal BaseDesempleoTotal {
            // This total and the training and fund totals below all alias BCPTotal, so changing
            // BCPNormalizada moves all four company bases used in the monthly
            // professional-contingency concepts at once.
            get { return BCPTotal; }
        }

        /// <summary>
        /// Base de cotización por formación profesional total: El cálculo de Base de cotización
        /// por formación profesional (BFP) total en el mes.
        /// </summary>
        /// <value>Total base de cotización por formación profesional (BFP) en el mes.</value>
        public override decimal BaseFormacionProfesionalTotal {
            // Used as both the input and the recorded base of the monthly company training
            // contribution.
            get { return BCPTotal; }
        }

        /// <summary>
        /// Base de cotización por fogasa total: El cálculo de Base de cotización
        /// por fogasa (BFG) total en el mes.
        /// </summary>
        /// <value>Total base de cotización por fogasa (BFG) en el mes.</value>
        public override decimal BaseFogasaTotal {
            // Used as both the input and the recorded base of the monthly company fund
            // contribution.
            get { return BCPTotal; }
        }

        #endregion //Métodos heredados

        #region Constructors

        /// <summary>
        /// Forwards everything to the base constructor, whose parameter order differs from this
        /// one's, and keeps the same table as BasesCotizacion. The ficha is dereferenced without a
        /// check, so it must not be null.
        /// </summary>
        protected internal CalculoNominaRegimenGeneralContratoFormacion(Evolution.Laboral.Domain.Entities.Maestros.CotizacionRegimenGeneral porcentajeCotizacion,
                  IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService, DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(porcentajeCotizacion, conceptosCalculadosService, repositoryFactory, fechaInicio, fechaFin, trabajador, contrato, ficha, centro) {
            // CotizacionFormacion depends on this assignment; without it every calculation would
            // fail on a null BasesCotizacion.
            this.BasesCotizacion = porcentajeCotizacion;
            // A ficha without DatosParametros is accepted here but leaves IndicadoresCalculo null,
            // deferring the failure to the monthly calculation when professional contingencies
            // apply.
            if (ficha.DatosParametros != null) {
                this.IndicadoresCalculo = ficha.DatosParametros.IndicadoresCalculo;
            }
        }

        #endregion //Constructors

        #region Public methods

        /// <summary>
        /// Este método indica si aplica Cotización para desempleo
        /// </summary>
        /// <returns>Verdadero si aplica Cotización para desempleo, falso en caso contrario</returns>
        public override bool AplicaCotizacionDesempleo() {
            // Both conditions must hold: contribution bases must apply and the worker's indicators
            // must be present with CotizaDesempleo equal to true; missing indicators or any value
            // other than true give false.
            return AplicaBasesCotizacion() && (IndicadoresCalculo != null && IndicadoresCalculo.CotizaDesempleo == true);
        }

        #endregion //Public methods

        #region Protected methods

        /// <summary>
        /// Cálculo de la cotización por contingencias comunes y profesionales para
        /// los conceptos de calculo que se obtienenen a partir de porcentajes de cotización aplicados a las bases de cotización
        /// </summary>
        protected override void OnAplicarPorcentajesDeCotizacion() {
            // Bases de cotización
            if (this.AplicaBasesCotizacion()) {
                /*
                ** Contingencias comunes
                 */
                if (CotizacionFormacion == null)
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));

                // Company CC uses BCCTotal and worker CC uses BCCTrabajador. Worker deductions are
                // skipped under maternity/paternity/pregnancy risk/ERE or domestic-employee IT,
                // while the company contributions are still added. Every concept is added only
                // when its amount is positive.
                if (AplicaContingenciasComunes()) {
                    // The returned amount is a fixed quota, possibly raised by
                    // AplicaIncrementoCuotaFija, not a percentage of the base; BCCTotal is passed
                    // along only as the base recorded with the concept.
                    var cuotaCCEmpresa = this.GetCuotaCCEmpresa(this.BCCTotal);
                    if (cuotaCCEmpresa > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresa);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaCCEmpresa, this.BCCTotal, false, TipoConceptoEnum.PorcentajeBCC,Nomina);
                    }

                    // Returns zero for unpaid practices, so the positivity check below also
                    // suppresses the worker CC deduction in that case.
                    var cuotaCCTrabajador = this.GetCuotaCCTrabajador(this.BCCTrabajador);
                    if (cuotaCCTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar()) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajador);
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(
                              conceptoSalarial.Codigo.ToString(),
                              conceptoSalarial.Descripcion,
                              cuotaCCTrabajador,
                              this.BCCTrabajador, false, TipoConceptoEnum.PorcentajeBCC,Nomina);
                    }

                    // The MEI quotas do not depend on any base and are non-zero only when
                    // AplicaMEI holds; BCCTotal is recorded as the base for reference.
                    var cuotaMEIEmpresa = this.GetCuotaMEIEmpresa();
                    if (cuotaMEIEmpresa > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaMEI);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaMEIEmpresa, this.BCCTotal, false, TipoConceptoEnum.PorcentajeBCC,Nomina);
                    }

                    // Returns zero when AplicaMEI is off, which together with the positivity check
                    // suppresses the deduction.
                    var cuotaMEITrabajador = this.GetCuotaMEITrabajador();
                    if (cuotaMEITrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar()) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorMEI);
                        var bcc = this.BCCTrabajador;
                        //Para el contrato 421 "de relevo" la BCC a aplicar es la mínima de mínimos de su SMI (en proporción a los días base de cotización del mes). No es la base mínima, si no que es sobre la base de cotización real máxima del contrato.
                        if (Ficha != null && Ficha.DatosContrato != null && Ficha.DatosContrato.Contrato != null && Ficha.DatosContrato.Contrato.Codigo == 421)
                            bcc = MinimoMesCalculadoCC;
                        // The contract-421 substitution changes only the base recorded with the
                        // deduction; the amount stays the fixed MEI quota.
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaMEITrabajador, bcc, false, TipoConceptoEnum.PorcentajeBCC,Nomina);
                    }

                    // Each of the three brackets is checked on its own, so a payroll can add none,
                    // one or all three pairs. Each pair is a worker deduction and a company
                    // contribution that pass the bracket value from BasesCotizacion in the amount
                    // position and the bracket excess as the base.
                    if (this.ExcesoBCCTramo1 > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST1);
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(),
                              conceptoSalarial.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1, this.ExcesoBCCTramo1, false, TipoConceptoEnum.PorcentajeBCC,Nomina);

                        var conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST1);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(),
                              conceptoSalarialEmpresa.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1, this.ExcesoBCCTramo1, false, TipoConceptoEnum.PorcentajeBCC,Nomina);
                    }
                    // Second bracket: same pairing as the first, using the tramo-2 values and
                    // ExcesoBCCTramo2.
                    if (this.ExcesoBCCTramo2 > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST2);
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(),
                              conceptoSalarial.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2, this.ExcesoBCCTramo2, false, TipoConceptoEnum.PorcentajeBCC,Nomina);

                        var conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST2);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(),
                              conceptoSalarialEmpresa.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2, this.ExcesoBCCTramo2, false, TipoConceptoEnum.PorcentajeBCC,Nomina);
                    }
                    // Third bracket: same pairing, using the tramo-3 values and ExcesoBCCTramo3.
                    if (this.ExcesoBCCTramo3 > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST3);
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(),
                              conceptoSalarial.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3, this.ExcesoBCCTramo3, false, TipoConceptoEnum.PorcentajeBCC,Nomina);

                        var conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST3);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(),
                              conceptoSalarialEmpresa.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3, this.ExcesoBCCTramo3, false, TipoConceptoEnum.PorcentajeBCC,Nomina);
                    }


                    // Must run after the CC concepts above are added, because it looks them up in
                    // Nomina.Conceptos by the enum's numeric value as text. When a concept was not
                    // added, for example because its quota was zero, FirstOrDefault hands null to
                    // the helper.
                    if (AplicaTrabajadorPracticas()) {
                        this.AnyadirBonificacionReduccionPracticas(Nomina
                              , Nomina.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()).FirstOrDefault()
                              , Nomina.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()).FirstOrDefault());
                    }
                }

                // Evaluated independently of AplicaContingenciasComunes, so IT and IMS company
                // contributions can be added even when the CC block is skipped; both are computed
                // and recorded on BCPTotal.
                if (AplicaCentroCotizacionMutuaAccidenteTrabajo()) {
                    var conceptoITSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresa);
                    var conceptoIMSSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresa);

                    // For unpaid practices this becomes a daily amount times DiasCotizados capped
                    // by a monthly limit; see GetCuotaITEmpresa.
                    var cuotaITEmpresa = this.GetCuotaITEmpresa(this.BCPTotal);
                    if (cuotaITEmpresa > 0) {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoITSalarialEmpresa.Codigo.ToString(), conceptoITSalarialEmpresa.Descripcion, cuotaITEmpresa, this.BCPTotal, false, TipoConceptoEnum.PorcentajeBCP,Nomina);
                    }

                    var cuotaIMSEmpresa = this.GetCuotaIMSEmpresa(this.BCPTotal);
                    if (cuotaIMSEmpresa > 0) {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoIMSSalarialEmpresa.Codigo.ToString(), conceptoIMSSalarialEmpresa.Descripcion, cuotaIMSEmpresa, this.BCPTotal, false, TipoConceptoEnum.PorcentajeBCP,Nomina);
                    }
                }

                // Contingencias Profesionales
                if (this.AplicaContingenciasProfesionales()) {

                    // Only reached when professional contingencies apply, so a ficha without
                    // DatosParametros fails here rather than in the constructor.
                    if (this.IndicadoresCalculo == null) {
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                    }

                    // The worker deduction uses BaseDesempleo while the company contribution uses
                    // BaseDesempleoTotal, which equals BCPTotal; the two can therefore carry
                    // different recorded bases.
                    if (AplicaCotizacionDesempleo()) {
                        var conceptoDesempleoTrabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajador);
                        var conceptoDesempleoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresa);
                        var cuotaDesempleoTrabajador = this.GetCuotaDesempleoTrabajador(this.BaseDesempleo);
                        if (cuotaDesempleoTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar()) {
                            this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoDesempleoTrabajador.Codigo.ToString(), conceptoDesempleoTrabajador.Descripcion, cuotaDesempleoTrabajador, this.BaseDesempleo, false, TipoConceptoEnum.PorcentajeBCP,Nomina);
                        }

                        var cuotaDesempleoEmpresa = this.GetCuotaDesempleoEmpresa(this.BaseDesempleoTotal);
                        if (cuotaDesempleoEmpresa > 0) {
                            this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoDesempleoSalarialEmpresa.Codigo.ToString(), conceptoDesempleoSalarialEmpresa.Descripcion, cuotaDesempleoEmpresa, this.BaseDesempleoTotal, false, TipoConceptoEnum.PorcentajeBCP,Nomina);
                        }
                    }

                    // Same split as unemployment: the worker side uses BaseFormacionProfesional,
                    // the company side BaseFormacionProfesionalTotal, and only the worker side is
                    // gated by the maternity/ERE and domestic IT checks.
                    if (this.AplicaCotizacionFormacionProfesional()) {
                        var conceptoFormacionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador);
                        var conceptoFormacionSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa);
                        var cuotaFormacionTrabajador = this.GetCuotaFormacionTrabajador(this.BaseFormacionProfesional);
                        if (cuotaFormacionTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar()) {
                            this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoFormacionTrabajador.Codigo.ToString(), conceptoFormacionTrabajador.Descripcion, cuotaFormacionTrabajador, this.BaseFormacionProfesional, false, TipoConceptoEnum.PorcentajeBCP,Nomina);
                        }

                        var cuotaFormacionEmpresa = this.GetCuotaFormacionEmpresa(this.BaseFormacionProfesionalTotal);
                        if (cuotaFormacionEmpresa > 0) {
                            this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoFormacionSalarialEmpresa.Codigo.ToString(), conceptoFormacionSalarialEmpresa.Descripcion, cuotaFormacionEmpresa, this.BaseFormacionProfesionalTotal, false, TipoConceptoEnum.PorcentajeBCP,Nomina);
                        }
                    }

                    // The company fund contribution is added before the worker one; both GetCuota
                    // helpers return zero for unpaid practices, so neither concept is added then.
                    if (this.AplicaCotizacionFondoGarantiaSocial()) {
                        var conceptoFogasaTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFogasaTrabajador);
                        var conceptoFogasaEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresa);
                        var cuotaFogasaEmpresa = this.GetCuotaFogasaEmpresa(this.BaseFogasaTotal);
                        if (cuotaFogasaEmpresa > 0) {
                            this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoFogasaEmpresa.Codigo.ToString(), conceptoFogasaEmpresa.Descripcion, cuotaFogasaEmpresa, this.BaseFogasaTotal, false, TipoConceptoEnum.PorcentajeBCP,Nomina);
                        }

                        var cuotaFogasaTrabajador = this.GetCuotaFogasaTrabajador(this.BaseFogasa);
                        if (cuotaFogasaTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar()) {
                            this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoFogasaTrabajador.Codigo.ToString(), conceptoFogasaTrabajador.Descripcion, cuotaFogasaTrabajador, this.BaseFogasa, false, TipoConceptoEnum.PorcentajeBCP,Nomina);
                        }
                    }
                }

                // Runs after all contribution concepts whenever contribution bases apply,
                // regardless of the contingency flags above.
                this.AnyadirAportacionAdicionalHorasExtraNormales(true, true);
                this.AnyadirAportacionAdicionalHorasExtraEstructurales(true, true);
            }
        }

        /// <summary>
        /// Cálculo de la cotización por contingencias comunes y profesionales en el concepto Finiquito para
        /// los conceptos de calculo que se obtienen a partir de porcentajes de cotización aplicados a las bases de cotización
        /// </summary>
        protected override void OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas(Sueldo finiquito, decimal baseVacacionesCC, decimal baseVacacionesCP) {
            // Bases de cotización
            if (this.AplicaBasesCotizacion()) {
                /*
                ** Contingencias comunes
                 */
                if (CotizacionFormacion == null)
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));

                // In the settlement path IT and IMS come first and every concept goes into
                // finiquito instead of Nomina. Each concept also requires a positive holiday base,
                // because a fixed quota could be positive even when there is nothing to contribute
                // on.
                if (AplicaCentroCotizacionMutuaAccidenteTrabajo()) {
                    var conceptoITSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas);
                    var conceptoIMSSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas);

                    // The holiday CP base is both the input for any increment and the base
                    // recorded with the concept.
                    var cuotaITEmpresa = this.GetCuotaITEmpresa(baseVacacionesCP);
                    if (cuotaITEmpresa > 0 && baseVacacionesCP > 0) {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoITSalarialEmpresa.Codigo.ToString(), conceptoITSalarialEmpresa.Descripcion, cuotaITEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP,finiquito);
                    }

                    var cuotaIMSEmpresa = this.GetCuotaIMSEmpresa(baseVacacionesCP);
                    if (cuotaIMSEmpresa > 0 && baseVacacionesCP > 0) {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoIMSSalarialEmpresa.Codigo.ToString(), conceptoIMSSalarialEmpresa.Descripcion, cuotaIMSEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP,finiquito);
                    }
                }

                // Unlike the monthly path, the worker CC and MEI deductions here are not gated on
                // the maternity/ERE or domestic IT checks; only the quota and the holiday base
                // being positive decide.
                if (AplicaContingenciasComunes()) {
                    var cuotaCCEmpresa = this.GetCuotaCCEmpresa(baseVacacionesCC);
                    if (cuotaCCEmpresa > 0 && baseVacacionesCC > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaCCEmpresa, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // Still zero for unpaid practices because GetCuotaCCTrabajador returns early.
                    var cuotaCCTrabajador = this.GetCuotaCCTrabajador(baseVacacionesCC);
                    if (cuotaCCTrabajador > 0 && baseVacacionesCC > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas);
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(
                              conceptoSalarial.Codigo.ToString(),
                              conceptoSalarial.Descripcion,
                              cuotaCCTrabajador,
                              baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // The MEI quotas ignore the holiday base except for the positivity guard, and
                    // are zero unless AplicaMEI holds.
                    var cuotaMEIEmpresa = this.GetCuotaMEIEmpresa();
                    if (cuotaMEIEmpresa > 0 && baseVacacionesCC > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaMEIEmpresa, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    var cuotaMEITrabajador = this.GetCuotaMEITrabajador();
                    if (cuotaMEITrabajador > 0 && baseVacacionesCC > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI);
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaMEITrabajador, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // The bracket check and the amount recorded both use the holiday excess, and
                    // the concepts are added to the settlement.
                    if (this.ExcesoBCCVacacionesTramo1 > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST1);
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(),
                              conceptoSalarial.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1, this.ExcesoBCCVacacionesTramo1, false, TipoConceptoEnum.PorcentajeBCC,finiquito);

                        var conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST1);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(),
                              conceptoSalarialEmpresa.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1, this.ExcesoBCCVacacionesTramo1, false, TipoConceptoEnum.PorcentajeBCC,finiquito);
                    }

                    // Second holiday bracket, paired the same way as the first with the tramo-2
                    // values.
                    if (this.ExcesoBCCVacacionesTramo2 > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST2);
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(),
                              conceptoSalarial.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2, this.ExcesoBCCVacacionesTramo2, false, TipoConceptoEnum.PorcentajeBCC,finiquito);

                        var conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST2);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(),
                              conceptoSalarialEmpresa.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2, this.ExcesoBCCVacacionesTramo2, false, TipoConceptoEnum.PorcentajeBCC,finiquito);
                    }

                    // Third holiday bracket, paired the same way with the tramo-3 values.
                    if (this.ExcesoBCCVacacionesTramo3 > 0) {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST3);
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(),
                              conceptoSalarial.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3, this.ExcesoBCCVacacionesTramo3, false, TipoConceptoEnum.PorcentajeBCC,finiquito);

                        var conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST3);
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(),
                              conceptoSalarialEmpresa.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3, this.ExcesoBCCVacacionesTramo3, false, TipoConceptoEnum.PorcentajeBCC,finiquito);

                    }

                    // These bonus helpers run only in the settlement path here, each receiving the
                    // holiday CC base twice and the holiday CC concepts just added; a concept that
                    // was not added reaches them as null.
                    if (this.AplicaCotizacionAdicionalSolidaridadPorJubililacion()) {

                        this.AnyadirBonificacionAdicionalSolidaridadPorJubilacion(finiquito, baseVacacionesCC, baseVacacionesCC,
                                          finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                                          finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());

                    }

                    // Same lookup of the holiday CC concepts as the retirement-solidarity bonus
                    // above, for the additional firefighter retirement contribution.
                    if (this.AplicaCotizacionAdicionalPorJubilacionBomberos()) {

                        this.AnyadirBonificacionCotizacionAdicionalJubilacionBomberos(finiquito, baseVacacionesCC, baseVacacionesCC,
                                          finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                                          finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());

                    }

                    // Any of the three municipal civil-servant conditions triggers the same
                    // civil-servant bonus helper with the holiday CC base and concepts.
                    if (this.AplicaFuncionariosIntegradosAyuntamientos() || this.AplicaFuncionariosNuevoIngresoAyuntamientos()
                                                            || this.AplicaInterinosIntegradosAyuntamientos()) {

                        this.AnyadirBonificacionCotizacionFuncionarios(finiquito, baseVacacionesCC, baseVacacionesCC,
                                          finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                                          finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());

                    }

                    // Reduction for practice contracts, applied to whichever holiday CC concepts
                    // exist in the settlement at this point.
                    if (this.AplicaTrabajadorPracticas()) {
                        this.AnyadirBonificacionReduccionPracticas(finiquito
                              , finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault()
                              , finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());
                    }
                }

                // Only the company share of the fund is added for unused holidays; there is no
                // worker fund deduction in this path.
                if (this.AplicaCotizacionFondoGarantiaSocial()) {
                    var conceptoFogasaEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas);
                    var cuotaFogasaEmpresa = this.GetCuotaFogasaEmpresa(baseVacacionesCP);
                    if (cuotaFogasaEmpresa > 0 && baseVacacionesCP > 0) {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoFogasaEmpresa.Codigo.ToString(), conceptoFogasaEmpresa.Descripcion, cuotaFogasaEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP,finiquito);
                    }
                }

                // The worker training deduction is gated on the maternity/ERE and domestic IT
                // checks and on a positive holiday CP base, the company side only on a positive
                // quota and base.
                if (AplicaCotizacionFormacionProfesional()) {
                    var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas);
                    var conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas);

                    var cuotaFormacionTrabajador = this.GetCuotaFormacionTrabajador(baseVacacionesCP);
                    if (cuotaFormacionTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0) {
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaFormacionTrabajador, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP,finiquito);
                    }

                    var cuotaFormacionEmpresa = this.GetCuotaFormacionEmpresa(baseVacacionesCP);
                    if (cuotaFormacionEmpresa > 0 && baseVacacionesCP > 0) {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(), conceptoSalarialEmpresa.Descripcion, cuotaFormacionEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP,finiquito);
                    }
                }

                // Contrato is checked after the concept lookups but before the quotas, because
                // GetCuotaDesempleoEmpresa dereferences it to obtain the company percentage.
                if (AplicaCotizacionDesempleo()) {
                    var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas);
                    var conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas);

                    if (Contrato == null)
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CalculoNoDefinidoContrato"));

                    var cuotaDesempleoTrabajador = this.GetCuotaDesempleoTrabajador(baseVacacionesCP);
                    if (cuotaDesempleoTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0) {
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaDesempleoTrabajador, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP,finiquito);
                    }

                    var cuotaDesempleoEmpresa = this.GetCuotaDesempleoEmpresa(baseVacacionesCP);
                    if (cuotaDesempleoEmpresa > 0 && baseVacacionesCP > 0) {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(), conceptoSalarialEmpresa.Descripcion, cuotaDesempleoEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP,finiquito);
                    }
                }
            }
        }

        /// <summary>
        /// Obtener la cuota de contingencias comunes reales de empresa
        /// </summary>
        /// <param name="bc">Base calculo</param>
        /// <returns>Cuota de contingencias comunes reales de empresa</returns>
        private decimal GetCuotaCCEmpresa(decimal bc) {
            // Starts from the fixed company CC quota. Example for unpaid practices: a daily 3.00
            // for 20 days gives 60, and a monthly limit of 50 caps it to 50. The increment then
            // adds the excess over the prorated minimum times the percentage, e.g. (1500 − 1200) ×
            // 23.6 / 100 = 70.80.
            var cuota = this.CotizacionFormacion.ContingenciasComunesEmpresa;
            //Imprtante: hacer el siguiente matiz para la cotización durante los periodos de prácticas no remuneradas...
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                cuota = CotizacionFormacion.ImporteDiarioContingenciasComunesEmpresa * DiasCotizados;

                if (cuota > CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa) {
                    cuota = CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa;
                }
            }

            // The minimum is computed twice with the same arguments: once to test whether the base
            // exceeds it, once for the excess. A base at or below the minimum adds nothing, so the
            // increment can never go negative.
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeContingenciasComunesEmpresa / 100);
            }

            // Rounding happens once on the final sum, after the cap and the increment.
            return cuota.Redondear();
        }

        /// <summary>
        /// Obtener la cuota de contingencias comunes reales de trabajador
        /// </summary>
        /// <param name="bc">Base de cotización del trabajador</param>
        /// <returns>Cuota de contingencias comunes reales de trabajador</returns>
        private decimal GetCuotaCCTrabajador(decimal bc) {
            //No hay cotizacion del trabajador de Prácticas no remuneradas
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                return 0;
            }
            // Example of the practices reduction: a quota of 10 with a 50 percent reduction
            // becomes 10 − 10 × 50 / 100 = 5, and only then is any increment added on top.
            var cuota = this.CotizacionFormacion.ContingenciasComunesTrabajador;

            if (AplicaTrabajadorPracticas()) {
                cuota -= (cuota * this.CotizacionFormacion.PorcentajeReduccionContingenciasComunes / 100);
            }

            // The increment is added after the reduction, so it is never reduced by the practices
            // percentage.
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeContigenciasComunesTrabajador / 100);
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Obtener la cuota de INCAPACIDAD TEMPORAL reales de empresa
        /// </summary>
        /// <param name="bc">Base calculo</param>
        /// <returns>Cuota de INCAPACIDAD TEMPORAL reales de empresa</returns>
        private decimal GetCuotaITEmpresa(decimal bc) {
            // Same structure as the company CC quota: fixed IT amount, replaced for unpaid
            // practices by daily amount × DiasCotizados capped at the monthly limit, then the
            // increment at PorcentajeIT.
            decimal cuota = this.CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesITEmpresa;
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                cuota = CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesITEmpresa * DiasCotizados;
                if (cuota > CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa) {
                    cuota = CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa;
                }
            }
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeIT / 100);
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Obtener la cuota de incapacidad, muerte y supervivencia (IMS) reales de empresa
        /// </summary>
        /// <param name="bc">Base calculo</param>
        /// <returns>Cuota de incapacidad, muerte y supervivencia (IMS) reales de empresa</returns>
        private decimal GetCuotaIMSEmpresa(decimal bc) {
            // Same structure for IMS, using the IMS daily amount, monthly limit and PorcentajeIMS.
            decimal cuota = this.CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                cuota = CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa * DiasCotizados;
                if (cuota > CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa) {
                    cuota = CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;
                }
            }
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeIMS / 100);
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Obtener las cuota de desempleo de trabajador
        /// </summary>
        /// <param name="bc">Base calculo</param>
        /// <returns>Cuota de desempleo de trabajador</returns>
        private decimal GetCuotaDesempleoTrabajador(decimal bc) {
            // Worker shares of unemployment, training and the fund all return zero for unpaid
            // practices, before CotizacionFormacion is read.
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                return 0;
            }
            var cuota = this.CotizacionFormacion.DesempleoTrabajador;
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeDesempleoTrabajador / 100);
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Obtener las cuota desempleo de empresa
        /// </summary>
        /// <param name="bc">Base calculo</param>
        /// <returns>Cuota de desempleo de empresa</returns>
        private decimal GetCuotaDesempleoEmpresa(decimal bc) {
            // The company unemployment share is also zero for unpaid practices, unlike the company
            // CC, IT and IMS quotas, which switch to the daily calculation instead.
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                return 0;
            }
            var cuota = this.CotizacionFormacion.DesempleoEmpresa;
            // The percentage is resolved from the contract and adjusted on every call, even when
            // no increment applies; Contrato must not be null here.
            var porcentajeCotizacionEmpresa = this.Contrato.PorcentajeDesempleoEmpresa(this.PorcentajesCotizacion, this.Ficha);
            porcentajeCotizacionEmpresa = this.AplicarPorcentajeDesempleoEmpresa(porcentajeCotizacionEmpresa);
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * porcentajeCotizacionEmpresa / 100);
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Obtener la cuota de formacion profesional de trabajador
        /// </summary>
        /// <param name="bc">Base calculo</param>
        /// <returns>Cuota de formacion profesional de trabajador</returns>
        private decimal GetCuotaFormacionTrabajador(decimal bc) {
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                return 0;
            }
            // Fixed worker training quota plus the increment at PorcentajeFormacionTrabajador when
            // it applies.
            var cuota = this.CotizacionFormacion.FormacionProfesionalTrabajador;
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeFormacionTrabajador / 100);
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Obtener las cuota de formación profesional de empresa
        /// </summary>
        /// <param name="bc">Base calculo</param>
        /// <returns>Cuota de formación profesional de empresa</returns>
        private decimal GetCuotaFormacionEmpresa(decimal bc) {

            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                return 0;
            }
            var cuota = this.CotizacionFormacion.FormacionProfesionalEmpresa;
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                // The company training increment reads its percentage straight from
                // PorcentajesCotizacion rather than through a dedicated property.
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajesCotizacion.FormacionProfesionalEmpresa / 100);
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Obtener las cuota de fogasa de empresa
        /// </summary>
        /// <param name="bc">Base calculo</param>
        /// <returns>Cuota de fogasa de empresa</returns>
        private decimal GetCuotaFogasaEmpresa(decimal bc) {
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                return 0;
            }
            var cuota = this.CotizacionFormacion.FondoGarantiaSalarialEmpresa;
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                // Both fund quotas take their increment percentage from PorcentajesCotizacion, the
                // company and worker fields respectively.
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajesCotizacion.FondoGarantiaSalarialEmpresa / 100);
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Obtener la cuota de fogasa de trabajador
        /// </summary>
        /// <param name="bc">Base calculo</param>
        /// <returns>Cuota de fogasa de trabajador</returns>
        private decimal GetCuotaFogasaTrabajador(decimal bc) {
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                return 0;
            }
            var cuota = this.CotizacionFormacion.FondoGarantiaSalarialTrabajador;
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) {
                cuota += ((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajesCotizacion.FondoGarantiaSalarialTrabajador / 100);
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Returns the fixed worker MEI quota when AplicaMEI holds and zero otherwise; it has no
        /// practices check and no base, so the increment never applies to MEI.
        /// </summary>
        private decimal GetCuotaMEITrabajador() {
            decimal cuota = 0;
            if (this.AplicaMEI) {
                cuota = this.CotizacionFormacion.EquidadIntergeneracionalMEITrabajador;
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Company counterpart of GetCuotaMEITrabajador, equally independent of base, days and
        /// practices.
        /// </summary>
        private decimal GetCuotaMEIEmpresa() {
            decimal cuota = 0;
            if (this.AplicaMEI) {
                cuota = this.CotizacionFormacion.EquidadIntergeneracionalMEIEmpresa;
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// C1 000059-000001
        /// El contrato en modalidad de formación y en alternancia incluye solo un calculo 
        /// que representa la interrupcón de los periodos de prácticas no remuneradas por 
        /// modalidad de alternancia, esto conlleva lógicas diferentes en varios cálculos respecto
        /// a esos periodos (p.e. no cotización) y otros que siguen apareciendo en el cálculo del periodo 
        /// de formación (p.e. conservación de bases máximas).
        /// </summary>
        private bool AplicaIncrementoCuotaFija {
            // Recomputed on each access. Practice contracts never get the increment; alternance
            // training gets it when the period starts on or after an earlier hard-coded cutoff in
            // a calculation simulation that is not an IRPF simulation, or on or after a later
            // cutoff in any calculation.
            get {
                if (AplicaTrabajadorPracticas()) {
                    return false;
                }
                return Trabajador.EsFormacionEnAlternancia(Ficha)
          && ((FechaInicio >= new DateTime(2023, 1, 1) && SimulacionCalculo && !SimulacionIRPF) || FechaInicio >= new DateTime(2024, 5, 1));
            }
        }

        /// <summary>
        /// The base class bonuses are added first; the three hour-based calculators then follow in
        /// a fixed order, each computed and attached to Nomina.
        /// </summary>
        protected override void AnyadirBonificacionesAdicionales() {
            base.AnyadirBonificacionesAdicionales();

            // Aunque tenga este tipo de bonificación hay que mirar los días trabajados, bonificaciones, etc...
            IBonificacionCalculator calculadorBonificacionHorasFormacion = BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacion();
            CalcularYAnyadirBonificacionASueldo(calculadorBonificacionHorasFormacion, Nomina);

            IBonificacionCalculator calculadorBonificacionHorasFormacionDistancia = BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacionDistancia();
            CalcularYAnyadirBonificacionASueldo(calculadorBonificacionHorasFormacionDistancia, Nomina);

            IBonificacionCalculator calculadorBonificacionHorasTutoria = BonificacionesCalculatorFactory.ObtenerCalculadorHorasTutoria();
            CalcularYAnyadirBonificacionASueldo(calculadorBonificacionHorasTutoria, Nomina);
        }

        /// <summary>
        /// Mínimo mensual de contingencias comunes calculado sobre el mínimo de mínimos
        /// en proporción a los días cotizados
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta) {
            // Prorates the tariff's minimum of minimums over the 30-day month: 1200 / 30 × 15 days
            // = 600. The division happens before the multiplication and rounding is applied only
            // to the final product.
            return (this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta).Redondear();
        }

        /// <summary>
        /// Identical formula to the CC minimum, so CC and CP minimums are always equal for the same
        /// days.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta) {
            return (this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta).Redondear();
        }

        public override decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta) {
            //Esta es una restricción necesaria para que sólo se pueda cotizar la base minima cotización de personal contratados fijos-discontinuous (para que no se aplique bono
            //por contratación indefinida), ojo!, sólo para el contrato 421 no está bonificado.
            if (Ficha != null) {
                // Any null link in the ficha, contract or affiliation chain falls through to the
                // final return, which yields the prorated minimum, so the maximum equals the
                // minimum and the base is pinned to it.
                if (Ficha.DatosContrato != null) {
                    if (Ficha.DatosContrato.Contrato != null) {
                        if (Ficha.DatosContrato.DatosContratoAfiliacion != null) {
                            //de relevo, temporal de relevo o fomento de empleo (Este último se aplica para el contrato de duración determinada de exclusión social)
                            if (Ficha.DatosContrato.Contrato.Codigo == 421 || Ficha.DatosContrato.Contrato.Codigo == 521
                                  || (Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial != null
                                    && (Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.Codigo == "9935"
                                     || Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.Codigo == "9936"))) {
                                // Only contracts 421 or 521, or the two listed special-situation
                                // codes, escape that pinning; here the CC maximum comes from
                                // ObtenerMaximoCotizacionCC.
                                return ObtenerMaximoCotizacionCC(diasCotizadosAlta);
                            }
                        }
                    }
                }
            }
            // Same expression as ObtenerMinimoMesCalculadoCC, so for every other contract the CC
            // maximum and minimum coincide.
            return (this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta).Redondear();
        }

        public override decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta) {
            //Esta es una restricción necesaria para que sólo se pueda cotizar la base minima cotización de personal contratados fijos-discontinuous (para que no se aplique bono
            //por contratación indefinida), ojo!, sólo para el contrato 421 no está bonificado.
            if (Ficha != null) {
                if (Ficha.DatosContrato != null) {
                    if (Ficha.DatosContrato.Contrato != null) {
                        if (Ficha.DatosContrato.DatosContratoAfiliacion != null) {
                            //de relevo, temporal de relevo, fomento de empleo o duración determinada de duración determinada especial de administraciones públicas.
                            if (Ficha.DatosContrato.Contrato.Codigo == 421 || Ficha.DatosContrato.Contrato.Codigo == 521
                                  || (Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial != null
                                    && (Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.Codigo == "9935"
                                     || Ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.Codigo == "9936"))) {
                                // Same selection as the CC maximum, but the escape path delegates
                                // to the base class's CP maximum rather than
                                // ObtenerMaximoCotizacionCC.
                                return base.ObtenerMaximoMesCalculadoCP(diasCotizadosAlta);
                            }
                        }
                    }
                }
            }
            // Fallback identical to the CP minimum, pinning the CP base as well.
            return (this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta).Redondear();
        }

        /// <summary>
        /// Daily regulatory base for IT: the minimum of minimums divided by 30, without rounding
        /// and ignoring the variation passed in; e.g. 1200 / 30 = 40.
        /// </summary>
        internal override decimal BRDCC(VariacionPeriodoIT variacion) {
            // Cálculo del mínimo mensual de mínimos según categoría profesional, para obtener el valor diario
            return (this.Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases);
        }

        internal override decimal BRDCP(VariacionPeriodoIT variacion) {
            // Delegating keeps the CP daily base identical to the CC one.
            return BRDCC(variacion);
        }

        public override decimal ObtenerDiasDevengados(decimal dias_Activos) {
            // For unpaid practices, Centro, Ficha and a practice-days variation with positive
            // TotalDias are required; otherwise the base count is used unchanged.
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                if (this.Centro == null) {
                    throw new NullReferenceException("Centro");
                }
                if (this.Ficha == null) {
                    throw new NullReferenceException("Ficha");
                }
                decimal dias;
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0) {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                // No weekday is excluded here, and days already counted as sick leave are
                // subtracted from the real practice days.
                dias = (decimal)DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(this.FechaInicio, this.FechaFin
                            , this.VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek>())
                            - DiasBajaDevengados;
                // A negative result, when DiasBajaDevengados exceeds the practice days, is
                // returned as zero.
                if (dias < 0)
                    return 0;
                // Example: 31 practice days with no leave gives 31, which becomes 30 when the
                // contract has a tariff; without a tariff it stays 31.
                if (dias == 31 && this.Ficha != null && this.Ficha.DatosContrato != null) {
                    if (this.Ficha.DatosContrato.Tarifa.HasValue)
                        dias = this.DiasMesBases;
                }

                return dias;
            }
            return base.ObtenerDiasDevengados(dias_Activos);
        }

        public override int ObtenerNumeroDiasDevengadosLunesAViernes(DateTime fechaInicio, DateTime fechaFin) {
            // Same practice-days requirement; Saturday and Sunday are excluded from the count, and
            // Ficha is dereferenced without a check.
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0) {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin
                    , this.VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek>() { DayOfWeek.Saturday, DayOfWeek.Sunday });
            }
            return base.ObtenerNumeroDiasDevengadosLunesAViernes(fechaInicio, fechaFin);
        }

        public override int ObtenerNumeroDiasDevengadosLunesASabado(DateTime fechaInicio, DateTime fechaFin) {
            // Only Sunday is excluded, so Saturdays with real practice count as devengados.
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0) {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin
                                        , this.VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek>() { DayOfWeek.Sunday });
            }
            return base.ObtenerNumeroDiasDevengadosLunesASabado(fechaInicio, fechaFin);
        }

        protected override decimal ObtenerDiasTrabajados() {
            // Counts real practice days with no weekday exclusion, but unlike
            // ObtenerDiasDevengados it subtracts no leave days and applies neither the zero floor
            // nor the 31-to-30 clamp.
            if (AplicaTrabajadorPracticasNoRemuneradas()) {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0) {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(FechaInicio, FechaFin
                            , this.VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek>());
            }
            return base.ObtenerDiasTrabajados();
        }

        #endregion //Protected methods
    }
}
