/*
 * Works out the Social Security contribution and deduction concepts for agrarian-regime payrolls
 * of workers on training or internship contracts, on top of CalculoNominaRegimenAgrario. The
 * constructor keeps the CotizacionRegimenAgrario rates and the worker's IndicadoresCalculo. The
 * overridden base properties rebuild the total and days-of-leave bases from the normalized bases.
 * OnAplicarPorcentajesDeCotizacion and its unused-holidays variant walk the contingency groups in
 * turn, ask a private GetCuota* helper for each amount, and add a concept to the Nomina or the
 * finiquito when the amount is positive. Each helper starts from a fixed amount in
 * CotizacionFormacion, and may add a percentage on the base above a monthly minimum taken from
 * Tarifa. When AplicaTrabajadorPracticasNoRemuneradas holds, the day-count overrides count real
 * working days from VariacionDiasJornadasRealesPracticas instead of using the inherited counting.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Para liquidaciones de nomina del Régimen Agrario Especial
    /// Trabajadores con contrato del tipo FORMACION y en prácticas con retribución
    /// </summary>
    public class CalculoNominaRegimenAgrarioContratoFormacion : CalculoNominaRegimenAgrario
    {
        #region properties

        /// <summary>
        /// Acceso a las cotizaciones Regimen Agrario correspondiente a los contratos en practicas
        /// </summary>
        public CotizacionRegimenAgrario BasesCotizacion { get; set; }

        /// <summary>
        /// Acceso a las cotizaciones Regimen Agrario correspondiente a los contratos formacion
        /// </summary>
        public override CotizacionFormacion CotizacionFormacion => BasesCotizacion.CotizacionFormacion;

        /// <summary>
        /// This flag is fixed to false for every instance of this class, whatever the contract or
        /// period.
        /// </summary>
        public override bool EsCotizacionPorJornadasReales => false;

        /// <summary>
        /// This flag is fixed to false for every instance of this class, so it does not depend on
        /// the worker's data.
        /// </summary>
        public override bool AplicaReduccion => false;

        /// <summary>
        /// The CC total is the normalized CC base with no further adjustment. The monthly CC
        /// company quota and the company MEI concept record it as their base.
        /// </summary>
        public override decimal BCCTotal => BCCNormalizada;
        /// <summary>
        /// Deducimos del total de bases normalizada las bases de la IT por los días de baja.
        /// </summary>
        public override decimal BCPDiasAlta
        {
            get
            {
                // Starts from the normalized BCP and subtracts the IT base for all leave days,
                // then any positive ERE base. For example, a normalized 1,200 with an IT base of
                // 400 and no ERE gives 800. No lower bound is applied, so larger subtractions give
                // a negative result.
                var result = this.BCPNormalizada;
                // A null CalculoPrestacionesIT means there is no IT period to deduct, and the
                // normalized base passes through unchanged.
                if (this.CalculoPrestacionesIT != null)
                {
                    result -= this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                // Only a positive ERE base is subtracted. A zero ERE base leaves the result as it
                // is.
                if (this.BCPDiasEre > 0)
                {
                    result -= this.BCPDiasEre;
                }
                return result;
            }
        }

        /// <summary>
        /// Deducimos del total de bases normalizada las bases de la IT por los días de baja.
        /// </summary>
        public override decimal BCCDiasAlta
        {
            get
            {
                // Mirrors BCPDiasAlta on the CC side, using the normalized CC base, the CC IT base
                // for all leave days and the CC ERE base.
                var result = this.BCCNormalizada;
                if (this.CalculoPrestacionesIT != null)
                {
                    result -= this.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }
                if (this.BCCDiasEre > 0)
                {
                    result -= this.BCCDiasEre;
                }
                return result;
            }
        }

        /// <summary>
        /// Deducimos del total de bases normalizada las bases de la IT por los días de baja.
        /// </summary>
        public override decimal BaseDesempleoDiasAlta
        {
            get
            {
                // Starts from the normalized unemployment base but subtracts the same BCP-side IT
                // and ERE amounts that BCPDiasAlta subtracts.
                var result = this.BaseDesempleoNormalizada;
                if (this.CalculoPrestacionesIT != null)
                {
                    result -= this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                if (this.BCPDiasEre > 0)
                {
                    result -= this.BCPDiasEre;
                }
                return result;
            }
        }

        /// <summary>
        /// Deducimos del total de bases normalizada las bases de la IT por los días de baja.
        /// Sólo serán deducibles si son períodos ya devengados, con lo cual no afectará
        /// cuando calculemos el último mes.
        /// </summary>
        public override decimal BaseFogasaDiasAlta
        {
            get
            {
                // Starts from the normalized Fogasa base and deducts the same BCP-side IT base and
                // positive ERE base as the other BCP-derived bases.
                var result = this.BaseFogasaNormalizada;
                if (this.CalculoPrestacionesIT != null)
                {
                    result -= this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                if (this.BCPDiasEre > 0)
                {
                    result -= this.BCPDiasEre;
                }
                return result;
            }
        }

        /// <summary>
        /// Follows the same pattern as the Fogasa and unemployment versions: the normalized
        /// vocational-training base minus the BCP-side IT base and any positive ERE base.
        /// </summary>
        public override decimal BaseFormacionProfesionalDiasAlta
        {
            get
            {
                var result = this.BaseFormacionProfesionalNormalizada;
                if (this.CalculoPrestacionesIT != null)
                {
                    result -= this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                if (this.BCPDiasEre > 0)
                {
                    result -= this.BCPDiasEre;
                }
                return result;
            }
        }

        /// <summary>
        /// The BCP total is simply the normalized BCP. The IT and IMS company quotas in the monthly
        /// path use it as their base.
        /// </summary>
        public override decimal BCPTotal => BCPNormalizada;

        /// <summary>
        /// The unemployment, vocational-training and Fogasa totals below all return BCPTotal. The
        /// company shares of these three groups are therefore computed on the same normalized BCP
        /// figure.
        /// </summary>
        public override decimal BaseDesempleoTotal => BCPTotal;

        public override decimal BaseFormacionProfesionalTotal => BCPTotal;

        public override decimal BaseFogasaTotal => BCPTotal;

        /// <summary>
        /// Set in the constructor only when the ficha has DatosParametros. It stays null otherwise,
        /// which makes AplicaCotizacionDesempleo false and makes the monthly path throw once
        /// AplicaContingenciasProfesionales holds.
        /// </summary>
        private IndicadoresCalculo IndicadoresCalculo { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// Constructor del Cálculo del Sueldo del Régimen agrario
        /// </summary>
        /// <param name="porcentajeCotizacion"></param>
        /// <param name="repositoryFactory"></param>
        /// <param name="conceptosCalculadosService"></param>
        /// <param name="fechaInicio"></param>
        /// <param name="fechaFin"></param>
        /// <param name="trabajador"></param>
        /// <param name="contrato"></param>
        /// <param name="ficha"></param>
        /// <param name="centro"></param>
        protected internal CalculoNominaRegimenAgrarioContratoFormacion(CotizacionRegimenAgrario porcentajeCotizacion, IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService, DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
            // Keeps the same rate object passed to the base constructor. CotizacionFormacion and
            // all the solidarity tramo rates are read through this property on each access.
            this.BasesCotizacion = porcentajeCotizacion;

            // Without DatosParametros the indicators are left unset rather than defaulted. Every
            // check on IndicadoresCalculo below then treats the worker as having no indicators.
            if (ficha.DatosParametros != null)
            {
                this.IndicadoresCalculo = ficha.DatosParametros.IndicadoresCalculo;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Método que devuelve si se aplica la cotización por desempleo según los indicadores de cálculo del trabajador
        /// </summary>
        /// <returns></returns>
        public override bool AplicaCotizacionDesempleo()
        {
            // Short-circuit evaluation checks for null before reading CotizaDesempleo. A worker
            // with no indicators therefore gets false here instead of an exception.
            return this.AplicaBasesCotizacion() && this.IndicadoresCalculo != null && this.IndicadoresCalculo.CotizaDesempleo;
        }

        #endregion

        #region override methods

        /// <summary>
        /// Se deberían de aplicar Solo las cotizaciones si corresponde
        /// </summary>
        protected override void OnAplicarPorcentajesDeCotizacion()
        {
            // Se aplican los % de cotización si cotizo:
            // en caso de Trabajador con contrato A1 podría ser que el trabajador no cotice.
            if (this.AplicaBasesCotizacion())
            {
                // Every GetCuota* helper reads CotizacionFormacion without a null check. This
                // guard stops the whole calculation with a translated error before any concept is
                // added when the training rates are not configured.
                if (this.CotizacionFormacion == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                }

                // The common-contingency group adds, in this order, the company CC, worker CC,
                // company MEI and worker MEI concepts, then the three excess tramos, then the
                // internship reduction.
                if (this.AplicaContingenciasComunes())
                {
                    // Contingencias Comunes Empresa
                    var cuotaCCEmpresa = this.GetCuotaCCEmpresa(this.BCCTotal);
                    // The company CC quota is computed on BCCTotal and is added only when
                    // positive. A zero quota leaves the Nomina untouched.
                    if (cuotaCCEmpresa > 0)
                    {
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresa);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion, cuotaCCEmpresa, this.BCCTotal, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // Contingencias Comunes Trabajador
                    var cuotaCCTrabajador = this.GetCuotaCCTrabajador(this.BCCTrabajador);
                    // Worker deductions are skipped when
                    // AplicaMaternidadPaternidadRiesgoEmbarazoEre or AplicaITRegimenEmpleadosHogar
                    // holds, even with a positive quota. The company contribution above is not
                    // affected by these checks.
                    if (cuotaCCTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                    {
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajador);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(), deduccionTrabajador.Descripcion, cuotaCCTrabajador, this.BCCTrabajador, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // Cuota MEI Empresa
                    var cuotaMEIEmpresa = GetCuotaMEIEmpresa();
                    // The MEI amounts are fixed figures from CotizacionFormacion and do not depend
                    // on the base. BCCTotal and BCCTrabajador are only recorded as the base of the
                    // concept.
                    if (cuotaMEIEmpresa > 0)
                    {
                        ConceptoSalarial conceptoMEI = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaMEI);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoMEI.Codigo.ToString(), conceptoMEI.Descripcion, cuotaMEIEmpresa, this.BCCTotal, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // Cuota MEI Trabajador
                    var cuotaMEITrabajador = GetCuotaMEITrabajador();
                    if (cuotaMEITrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                    {
                        var conceptoMEIDeduccion = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorMEI);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoMEIDeduccion.Codigo.ToString(), conceptoMEIDeduccion.Descripcion, cuotaMEITrabajador, this.BCCTrabajador, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // exceso de base de cálculo por tramos.

                    if (this.ExcesoBCCTramo1 > 0)
                    {
                        // trabajador
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST1);

                        // Each tramo with a positive excess adds a worker deduction and a company
                        // contribution. Both use the solidarity rate of that tramo from
                        // BasesCotizacion, with the excess as the base. Unlike the CC and MEI
                        // worker deductions, these are not gated by the maternity or IT checks.
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(),
                                                                      deduccionTrabajador.Descripcion,
                                                                      this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1, this.ExcesoBCCTramo1,
                                                                      false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);

                        // empresa
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST1);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion,
                                                                      this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1, this.ExcesoBCCTramo1,
                                                                      false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // The second tramo is evaluated on its own, so a payroll can carry concepts
                    // for any combination of the three tramos.
                    if (this.ExcesoBCCTramo2 > 0)
                    {
                        // trabajador
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST2);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(), deduccionTrabajador.Descripcion,
                                                                      this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2, this.ExcesoBCCTramo2,
                                                                      false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);

                        // empresa
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST2);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion,
                                                                      this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2, this.ExcesoBCCTramo2,
                                                                      false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // The third tramo uses the same pattern, with its own rates and its own excess
                    // base.
                    if (this.ExcesoBCCTramo3 > 0)
                    {
                        // trabajador
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST3);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(), deduccionTrabajador.Descripcion,
                                                                      this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3, this.ExcesoBCCTramo3,
                                                                      false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                        // empresa
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST3);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion,
                                                                      this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3, this.ExcesoBCCTramo3,
                                                                      false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // Runs after the concepts above have been added, so concepts created in this
                    // pass can be found by code. The first concepts coded "601" and "400" are
                    // passed, or null when the Nomina has none.
                    if (this.AplicaTrabajadorPracticas())
                    {
                        // Aplicar bonificaciones
                        this.AnyadirBonificacionReduccionPracticas(
                            this.Nomina,
                            this.Nomina.Conceptos.Where(x => x.Codigo == 601.ToString()).FirstOrDefault(),
                            this.Nomina.Conceptos.Where(x => x.Codigo == 400.ToString()).FirstOrDefault());
                    }
                }

                // Centro de Cotización - Mútua de accidente de trabajo
                if (this.AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {
                    // cálculo sobre las BCP
                    var aportacionITEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresa);
                    // Both the IT and IMS concepts are looked up before their quotas are known.
                    // The lookup happens even when neither quota turns out positive.
                    var aportacionIMSEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresa);

                    // aportacionIT
                    var cuotaITEmpresa = this.GetCuotaITEmpresa(this.BCPTotal);
                    // The IT company quota uses BCPTotal, that is the normalized BCP, as its base.
                    // It is added only when positive.
                    if (cuotaITEmpresa > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionITEmpresa.Codigo.ToString(), aportacionITEmpresa.Descripcion, cuotaITEmpresa, this.BCPTotal, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                    }

                    // aportacionIMS
                    var cuotaIMSEmpresa = this.GetCuotaIMSEmpresa(this.BCPTotal);
                    // The IMS quota follows the IT pattern on the same BCPTotal base.
                    if (cuotaIMSEmpresa > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionIMSEmpresa.Codigo.ToString(), aportacionIMSEmpresa.Descripcion, cuotaIMSEmpresa, this.BCPTotal, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                    }
                }

                // In this monthly path, unemployment, vocational training and Fogasa are all
                // nested under AplicaContingenciasProfesionales. In the unused-holidays path they
                // are evaluated outside any such check.
                if (this.AplicaContingenciasProfesionales())
                {
                    // Missing indicators are treated as a configuration error for the whole
                    // professional-contingencies block. The calculation stops here instead of
                    // silently skipping unemployment.
                    if (this.IndicadoresCalculo == null)
                    {
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                    }

                    // Desempleo Trabajador
                    if (this.AplicaCotizacionDesempleo())
                    {
                        // Aportación desempleo empresa
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajador);
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresa);

                        // The worker unemployment deduction is computed on BaseDesempleo, while
                        // the company share below uses BaseDesempleoTotal, which equals BCPTotal.
                        var cuotaDesempleoTrabajador = this.GetCuotaDesempleoTrabajador(this.BaseDesempleo);
                        if (cuotaDesempleoTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                        {
                            CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(), deduccionTrabajador.Descripcion, cuotaDesempleoTrabajador, this.BaseDesempleo, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }

                        // The company unemployment quota is added regardless of the maternity or
                        // IT checks that gate the worker deduction.
                        var cuotaDesempleoEmpresa = this.GetCuotaDesempleoEmpresa(this.BaseDesempleoTotal);
                        if (cuotaDesempleoEmpresa > 0)
                        {
                            CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion, cuotaDesempleoEmpresa, this.BaseDesempleoTotal, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }
                    }

                    // Formacion Profesional Trabajador
                    if (this.AplicaCotizacionFormacionProfesional())
                    {
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador);
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa);

                        // Vocational training splits its bases the same way as unemployment:
                        // BaseFormacionProfesional for the worker and
                        // BaseFormacionProfesionalTotal for the company.
                        var cuotaFormacionTrabajador = this.GetCuotaFormacionTrabajador(this.BaseFormacionProfesional);
                        if (cuotaFormacionTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                        {
                            CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(), deduccionTrabajador.Descripcion, cuotaFormacionTrabajador, this.BaseFormacionProfesional, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }

                        // The company vocational-training quota is added only when positive.
                        var cuotaFormacionEmpresa = this.GetCuotaFormacionEmpresa(this.BaseFormacionProfesionalTotal);
                        if (cuotaFormacionEmpresa > 0)
                        {
                            CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion, cuotaFormacionEmpresa, this.BaseFormacionProfesionalTotal, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }
                    }

                    // Fondo de Garantia Salarial Trabajador
                    if (this.AplicaCotizacionFondoGarantiaSocial())
                    {
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFogasaTrabajador);
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresa);

                        // For Fogasa the company contribution is added before the worker
                        // deduction. Its base is BaseFogasaTotal, while the worker deduction uses
                        // BaseFogasa.
                        var aux = this.GetCuotaFogasaEmpresa(this.BaseFogasaTotal);
                        if (aux > 0)
                        {
                            CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(),
                                aportacionEmpresa.Descripcion, aux, this.BaseFogasaTotal,
                                false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }

                        var cuotaFogasaTrabajador = this.GetCuotaFogasaTrabajador(this.BaseFogasa);
                        // The worker Fogasa deduction obeys the same maternity and IT exclusions
                        // as the other worker deductions.
                        if (cuotaFogasaTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                        {
                            CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(),
                                deduccionTrabajador.Descripcion, cuotaFogasaTrabajador, this.BaseFogasa,
                                false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }
                    }
                }

                this.AnyadirAportacionAdicionalHorasExtraNormales(!this.EsCalculoNominaRegimenAgrario, !this.EsCalculoNominaRegimenAgrario);

                this.AnyadirAportacionAdicionalHorasExtraEstructurales(!this.EsCalculoNominaRegimenAgrario, !this.EsCalculoNominaRegimenAgrario);
            }
        }

        /// <summary>
        /// Se deberían de aplicar Solo las cotizaciones si corresponde
        /// </summary>
        /// <param name="finiquito">Finiquito que determina el cálculo de las cotizaciones</param>
        /// <param name="baseVacacionesCC">Base de cotización de Contingencias Comunes</param>
        /// <param name="baseVacacionesCP">Base de cotización de Contingencias Profesionales</param>
        protected override void OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas(Sueldo finiquito, decimal baseVacacionesCC, decimal baseVacacionesCP)
        {
            // Se aplican los % de cotización si cotizo:
            // en caso de Trabajador con contrato A1 podría ser que el trabajador no cotice.
            if (this.AplicaBasesCotizacion())
            {
                // This is the same configuration guard as in the monthly path. It runs before any
                // concept is added to the finiquito.
                if (this.CotizacionFormacion == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                }

                // Centro de Cotización - Mútua de accidente de trabajo
                if (this.AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {
                    // cálculo sobre las BCP
                    var aportacionITEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas);
                    // Both concepts use the unused-holidays variants and are written to the
                    // finiquito rather than the Nomina.
                    var aportacionIMSEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas);

                    // aportacionIT
                    var cuotaITEmpresa = this.GetCuotaITEmpresa(baseVacacionesCP);
                    // Both the quota and baseVacacionesCP must be positive here. The fixed part of
                    // a quota can be positive with a zero base, and this check keeps such amounts
                    // out of the finiquito.
                    if (cuotaITEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionITEmpresa.Codigo.ToString(), aportacionITEmpresa.Descripcion, cuotaITEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    // aportacionIMS
                    var cuotaIMSEmpresa = this.GetCuotaIMSEmpresa(baseVacacionesCP);
                    if (cuotaIMSEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionIMSEmpresa.Codigo.ToString(), aportacionIMSEmpresa.Descripcion, cuotaIMSEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                // Unlike the monthly path, IT and IMS are added before the common contingencies
                // here. The CC block does not depend on AplicaContingenciasComunes for the later
                // Fogasa, training and unemployment groups.
                if (this.AplicaContingenciasComunes())
                {
                    // Contingencias Comunes Empresa
                    var cuotaCCEmpresa = this.GetCuotaCCEmpresa(baseVacacionesCC);
                    // The company CC quota is computed on baseVacacionesCC. It is added only when
                    // both the quota and the base are positive.
                    if (cuotaCCEmpresa > 0 && baseVacacionesCC > 0)
                    {
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion, cuotaCCEmpresa, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // Contingencias Comunes Trabajador
                    var cuotaCCTrabajador = this.GetCuotaCCTrabajador(baseVacacionesCC);
                    // In this path the worker CC deduction is not gated by the maternity or IT
                    // checks used in the monthly path. It only needs a positive quota and base.
                    if (cuotaCCTrabajador > 0 && baseVacacionesCC > 0)
                    {
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(), deduccionTrabajador.Descripcion, cuotaCCTrabajador, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // Cuota MEI Empresa
                    var cuotaMEIEmpresa = GetCuotaMEIEmpresa();
                    // The fixed MEI amount is added only when the CC holiday base is positive, and
                    // that base is recorded on the concept.
                    if (cuotaMEIEmpresa > 0 && baseVacacionesCC > 0)
                    {
                        ConceptoSalarial conceptoMEI = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoMEI.Codigo.ToString(), conceptoMEI.Descripcion, cuotaMEIEmpresa, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // Cuota MEI Trabajador
                    var cuotaMEITrabajador = GetCuotaMEITrabajador();
                    // The worker MEI deduction has the same rule: a positive fixed amount and a
                    // positive holiday CC base.
                    if (cuotaMEITrabajador > 0 && baseVacacionesCC > 0)
                    {
                        var deduccionMEI = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionMEI.Codigo.ToString(), deduccionMEI.Descripcion, cuotaMEITrabajador, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // exceso de base de cálculo por tramos.

                    if (this.ExcesoBCCVacacionesTramo1 > 0)
                    {
                        // trabajador
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST1);
                        // The holiday excess tramos use the same solidarity rates as the monthly
                        // ones. Their base is the ExcesoBCCVacaciones amount of each tramo, and
                        // the concepts go to the finiquito.
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(),
                            deduccionTrabajador.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1,
                            this.ExcesoBCCVacacionesTramo1, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                        // empresa
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST1);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1, this.ExcesoBCCVacacionesTramo1,
                            false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // The second holiday tramo is independent of the first and is added only with
                    // a positive excess.
                    if (this.ExcesoBCCVacacionesTramo2 > 0)
                    {
                        // trabajador
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST2);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(),
                            deduccionTrabajador.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2,
                            this.ExcesoBCCVacacionesTramo2, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                        // empresa
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST2);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2, this.ExcesoBCCVacacionesTramo2,
                            false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // The third holiday tramo follows the same pattern as the first two.
                    if (this.ExcesoBCCVacacionesTramo3 > 0)
                    {
                        // trabajador
                        var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST3);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(),
                            deduccionTrabajador.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3,
                            this.ExcesoBCCVacacionesTramo3, false, TipoConceptoEnum.PorcentajeBCC, finiquito);

                        // empresa
                        var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST3);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3, this.ExcesoBCCVacacionesTramo3,
                            false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // Aportación adicional de solidaridad para Jubilación del RGSA
                    if (this.AplicaCotizacionAdicionalSolidaridadPorJubililacion())
                    {
                        // baseVacacionesCC is passed for both base arguments. The first finiquito
                        // concepts coded "609" and "410" are passed, or null when absent.
                        this.AnyadirBonificacionAdicionalSolidaridadPorJubilacion(
                            finiquito,
                            baseVacacionesCC,
                            baseVacacionesCC,
                            finiquito.Conceptos.Where(x => x.Codigo == 609.ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == 410.ToString()).FirstOrDefault());
                    }

                    // The additional retirement contribution for firefighters receives the same
                    // bases and the same two concept lookups as the solidarity case above.
                    if (this.AplicaCotizacionAdicionalPorJubilacionBomberos())
                    {
                        this.AnyadirBonificacionCotizacionAdicionalJubilacionBomberos(finiquito,
                        baseVacacionesCC, baseVacacionesCC,
                        finiquito.Conceptos.Where(x => x.Codigo == 609.ToString()).FirstOrDefault(),
                        finiquito.Conceptos.Where(x => x.Codigo == 410.ToString()).FirstOrDefault());
                    }

                    // Any one of the three civil-servant conditions triggers the same bonus call
                    // with the same arguments.
                    if (this.AplicaFuncionariosIntegradosAyuntamientos() || this.AplicaFuncionariosNuevoIngresoAyuntamientos() || this.AplicaInterinosIntegradosAyuntamientos())
                    {
                        this.AnyadirBonificacionCotizacionFuncionarios(
                            finiquito,
                            baseVacacionesCC,
                            baseVacacionesCC,
                            finiquito.Conceptos.Where(x => x.Codigo == 609.ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == 410.ToString()).FirstOrDefault());
                    }

                    // Uses the same reduction routine as the monthly path. Here the concepts are
                    // looked up in the finiquito by the codes "609" and "410" instead of "601" and
                    // "400".
                    if (this.AplicaTrabajadorPracticas())
                    {
                        // cuantificar reducción por trabajador con contrato de prácticas.
                        this.AnyadirBonificacionReduccionPracticas(
                            finiquito,
                            finiquito.Conceptos.Where(x => x.Codigo == 609.ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == 410.ToString()).FirstOrDefault());
                    }
                }

                // Fogasa Trabajador
                if (this.AplicaCotizacionFondoGarantiaSocial())
                {
                    // Only the company Fogasa contribution is produced for unused holidays. This
                    // path has no worker Fogasa deduction.
                    var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas);

                    // The Fogasa quota uses the CP holiday base. It is added only when both the
                    // quota and the base are positive.
                    var aux = this.GetCuotaFogasaEmpresa(baseVacacionesCP);
                    if (aux > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(
                            aportacionEmpresa.Codigo.ToString(),
                            aportacionEmpresa.Descripcion, aux, baseVacacionesCP,
                            false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                // Formacion profesional Trabajador y empresa
                if (this.AplicaCotizacionFormacionProfesional())
                {
                    // The holiday vocational-training concepts use baseVacacionesCP for both the
                    // worker and the company share.
                    var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas);
                    var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas);

                    var cuotaFormacionTrabajador = this.GetCuotaFormacionTrabajador(baseVacacionesCP);
                    // The worker deduction here keeps the maternity and IT exclusions and adds the
                    // positive-base requirement.
                    if (cuotaFormacionTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(), deduccionTrabajador.Descripcion, cuotaFormacionTrabajador, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    var cuotaFormacionEmpresa = this.GetCuotaFormacionEmpresa(baseVacacionesCP);
                    if (cuotaFormacionEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion, cuotaFormacionEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                // Desempleo Trabajador y empresa
                if (this.AplicaCotizacionDesempleo())
                {
                    // AplicaCotizacionDesempleo already requires non-null IndicadoresCalculo. That
                    // is why this path needs no separate indicators guard.
                    var deduccionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas);
                    var aportacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas);

                    // GetCuotaDesempleoEmpresa reads the contract's unemployment percentage. The
                    // contract is checked here, before either quota is computed.
                    if (this.Contrato == null)
                    {
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CalculoNoDefinidoContrato"));
                    }

                    var cuotaDesempleoTrabajador = this.GetCuotaDesempleoTrabajador(baseVacacionesCP);
                    // The worker unemployment deduction needs a positive quota, a positive base
                    // and neither of the maternity or IT conditions.
                    if (cuotaDesempleoTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(deduccionTrabajador.Codigo.ToString(), deduccionTrabajador.Descripcion, cuotaDesempleoTrabajador, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    var cuotaDesempleoEmpresa = this.GetCuotaDesempleoEmpresa(baseVacacionesCP);
                    // The company unemployment quota needs only a positive quota and a positive
                    // base.
                    if (cuotaDesempleoEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(aportacionEmpresa.Codigo.ToString(), aportacionEmpresa.Descripcion, cuotaDesempleoEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Returns the company CC amount for a base. For example, with a fixed amount of 50, a base
        /// of 1,300, a monthly minimum of 1,100 and a percentage of 23.60, the increment gives 50 +
        /// 200 × 23.60 / 100 = 97.20.
        /// </summary>
        private decimal GetCuotaCCEmpresa(decimal bc)
        {
            // The default is the fixed monthly company CC amount from the training rates,
            // independent of the base.
            var cuota = this.CotizacionFormacion.ContingenciasComunesEmpresa;

            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                // When AplicaTrabajadorPracticasNoRemuneradas holds, the fixed amount is replaced
                // by a daily amount times DiasCotizados, capped at the monthly limit. For example,
                // 2.50 × 22 = 55 with a limit of 50 gives 50.
                cuota = this.CotizacionFormacion.ImporteDiarioContingenciasComunesEmpresa * this.DiasCotizados;
                if (cuota > this.CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa)
                {
                    cuota = this.CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa;
                }
            }

            // The increment applies only to the part of the base above the minimum for
            // DiasCotizados. A base equal to or below that minimum leaves the fixed amount as it
            // is.
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    this.PorcentajeContingenciasComunesEmpresa / 100;
            }

            // Rounding is applied once to the final amount, after the cap and the increment.
            return cuota.Redondear();
        }

        private decimal GetCuotaCCTrabajador(decimal bc)
        {
            // When AplicaTrabajadorPracticasNoRemuneradas holds there is no worker CC share. The
            // caller then adds no concept, because the quota is not positive.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            var cuota = this.CotizacionFormacion.ContingenciasComunesTrabajador;

            if (this.AplicaTrabajadorPracticas())
            {
                // The internship reduction lowers the fixed amount by a percentage. For example,
                // 10 with a 50 reduction gives 5.
                cuota -= (cuota * this.CotizacionFormacion.PorcentajeReduccionContingenciasComunes) / 100;
            }

            // AplicaIncrementoCuotaFija is false whenever AplicaTrabajadorPracticas holds. The
            // internship reduction above and this increment therefore never combine.
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    this.PorcentajeContigenciasComunesTrabajador / 100;
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// The IT company quota follows the same three steps as the company CC quota: fixed amount,
        /// daily amount with a monthly cap, then an increment at PorcentajeIT.
        /// </summary>
        private decimal GetCuotaITEmpresa(decimal bc)
        {
            var cuota = this.CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesITEmpresa;

            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                cuota = this.CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesITEmpresa * this.DiasCotizados;
                if (cuota > this.CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa)
                {
                    cuota = this.CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa;
                }
            }

            // The CC minimum is used here even though IT is a BCP-side concept. In this class the
            // CC and CP minimums use the same formula, so the choice does not change the result.
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    this.PorcentajeIT / 100;
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// The IMS company quota mirrors the IT quota, with its own daily amount, monthly limit and
        /// PorcentajeIMS.
        /// </summary>
        private decimal GetCuotaIMSEmpresa(decimal bc)
        {
            var cuota = this.CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;

            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                cuota = this.CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa * this.DiasCotizados;
                if (cuota > this.CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa)
                {
                    cuota = this.CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;
                }
            }

            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    this.PorcentajeIMS / 100;
            }

            return cuota.Redondear();
        }

        private decimal GetCuotaDesempleoTrabajador(decimal bc)
        {
            // When AplicaTrabajadorPracticasNoRemuneradas holds there is no worker unemployment
            // amount.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // Starts from the fixed worker unemployment amount. Above the minimum it adds the
            // excess times PorcentajeDesempleoTrabajador.
            var cuota = this.CotizacionFormacion.DesempleoTrabajador;

            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    this.PorcentajeDesempleoTrabajador / 100;
            }

            return cuota.Redondear();
        }

        private decimal GetCuotaDesempleoEmpresa(decimal bc)
        {
            // When AplicaTrabajadorPracticasNoRemuneradas holds there is no company unemployment
            // amount, so the contract is not consulted.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            var cuota = this.CotizacionFormacion.DesempleoEmpresa;

            // Si no tengo interino, aplica el del contrato
            // Si tengo interino, aplica el de tiempo partical 33% o 66%
            decimal porcentajeDesempleoEmpresa = this.Contrato.PorcentajeDesempleoEmpresa(this.PorcentajesCotizacion, this.Ficha);
            // The percentage from the contract is computed and adjusted even when no increment
            // ends up applying. The contract must therefore be set whenever this helper reaches
            // this point.
            porcentajeDesempleoEmpresa = this.AplicarPorcentajeDesempleoEmpresa(porcentajeDesempleoEmpresa);

            // The adjusted contract percentage, not a class-level percentage, multiplies the
            // excess over the minimum.
            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    porcentajeDesempleoEmpresa / 100;
            }

            return cuota.Redondear();
        }

        private decimal GetCuotaFormacionTrabajador(decimal bc)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // The worker vocational-training amount is the fixed figure, plus the excess over the
            // minimum times PorcentajeFormacionTrabajador when the increment applies.
            var cuota = this.CotizacionFormacion.FormacionProfesionalTrabajador;

            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    this.PorcentajeFormacionTrabajador / 100;
            }

            return cuota.Redondear();
        }

        private decimal GetCuotaFormacionEmpresa(decimal bc)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // The company vocational-training amount follows the same shape. Its percentage is
            // read directly from PorcentajesCotizacion.FormacionProfesionalEmpresa.
            var cuota = this.CotizacionFormacion.FormacionProfesionalEmpresa;

            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    this.PorcentajesCotizacion.FormacionProfesionalEmpresa / 100;
            }

            return cuota.Redondear();
        }

        private decimal GetCuotaFogasaEmpresa(decimal bc)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // The company Fogasa amount is the fixed figure plus, when the increment applies, the
            // excess at the company Fogasa percentage from PorcentajesCotizacion.
            var cuota = this.CotizacionFormacion.FondoGarantiaSalarialEmpresa;

            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    this.PorcentajesCotizacion.FondoGarantiaSalarialEmpresa / 100;
            }

            return cuota.Redondear();
        }

        private decimal GetCuotaFogasaTrabajador(decimal bc)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // The worker Fogasa amount is built the same way, with the worker Fogasa percentage
            // from PorcentajesCotizacion.
            var cuota = this.CotizacionFormacion.FondoGarantiaSalarialTrabajador;

            if (this.AplicaIncrementoCuotaFija && bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
            {
                cuota += (bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) *
                    this.PorcentajesCotizacion.FondoGarantiaSalarialTrabajador / 100;
            }

            return cuota.Redondear();
        }

        private decimal GetCuotaMEITrabajador()
        {
            // MEI amounts do not depend on the base, on internship status or on the increment.
            // They are the fixed figure when AplicaMEI holds and zero otherwise.
            decimal cuotaMEITrabajador = 0;
            if (this.AplicaMEI)
            {
                cuotaMEITrabajador = this.CotizacionFormacion.EquidadIntergeneracionalMEITrabajador;
            }

            return cuotaMEITrabajador.Redondear();
        }

        private decimal GetCuotaMEIEmpresa()
        {
            // The company MEI amount uses the same rule as the worker one, with the company figure
            // from CotizacionFormacion.
            decimal cuotaMEIEmpresa = 0;
            if (this.AplicaMEI)
            {
                cuotaMEIEmpresa = this.CotizacionFormacion.EquidadIntergeneracionalMEIEmpresa;
            }

            return cuotaMEIEmpresa.Redondear();
        }

        private bool AplicaIncrementoCuotaFija
        {
            get
            {
                // Internship contracts never get the base-dependent increment, so their quotas
                // stay at the fixed or reduced amounts.
                if (this.AplicaTrabajadorPracticas())
                {
                    return false;
                }
                // For a worker in EsFormacionEnAlternancia, the increment applies from a later
                // fixed start date onward. Before that date it applies only in a simulation that
                // is not an IRPF simulation, from an earlier fixed start date.
                return this.Trabajador.EsFormacionEnAlternancia(this.Ficha)
                    && ((this.FechaInicio >= new DateTime(2023, 1, 1) && this.SimulacionCalculo && !this.SimulacionIRPF)
                    || this.FechaInicio >= new DateTime(2024, 5, 1));
            }
        }

        /// <summary>
        /// Adds the inherited bonuses first and then three more calculators to the Nomina, in this
        /// order: training hours, distance training hours and tutoring hours.
        /// </summary>
        protected override void AnyadirBonificacionesAdicionales()
        {
            // se aplican las bonificaciones de base
            base.AnyadirBonificacionesAdicionales();

            // se aplican las de horas de formación y tutoría
            IBonificacionCalculator calculadorHorasFormacion = BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacion();
            this.CalcularYAnyadirBonificacionASueldo(calculadorHorasFormacion, this.Nomina);

            IBonificacionCalculator calculadorHorasFormacionDistancia = BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacionDistancia();
            this.CalcularYAnyadirBonificacionASueldo(calculadorHorasFormacionDistancia, this.Nomina);

            IBonificacionCalculator calculadorHorasTutoria = BonificacionesCalculatorFactory.ObtenerCalculadorHorasTutoria();
            this.CalcularYAnyadirBonificacionASueldo(calculadorHorasTutoria, this.Nomina);
        }

        /// <summary>
        /// Obtiene la BRD por jornada a tiempo completo para la determinación del mínimo.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            // Prorates the monthly minimum by days. For example, a minimum of 1,200 with
            // DiasMesBases of 30 and 20 days gives 1,200 / 30 × 20 = 800. Rounding is applied
            // after the multiplication.
            return (this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta).Redondear();
        }

        /// <summary>
        /// The CP minimum uses exactly the same formula as the CC minimum, so both are always equal
        /// for the same number of days.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            return (this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta).Redondear();
        }

        /// <summary>
        /// Obtiene la BRD por jornada a tiempo completo para la determinación del máximo.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            return (this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta).Redondear();
        }

        public override decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            return (this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta).Redondear();
        }

        internal override decimal BRDCC(VariacionPeriodoIT variacion)
        {
            // The daily base is the monthly minimum divided by DiasMesBases, not rounded, and the
            // variation is not read. For example, 1,200 / 30 gives 40.
            return this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases;
        }

        internal override decimal BRDCP(VariacionPeriodoIT variacion)
        {
            // The CP daily base delegates to the CC one, so both sides share the same daily
            // figure.
            return this.BRDCC(variacion);
        }

        /// <summary>
        /// Obtiene el número de dias de alta a aplicar dependiendo del periodo evaluado y el día de inicio de alta. Se ha de restar al periodo evaluado los días de baja que existen al principio y al final.
        /// Los días devengados puede superar el número máximo de días (DiasMesBases) según los dias de alta y baja.
        /// Luego el cálculo de dias es:
        /// DiasAlta + DiasBajaAnteriormente (si tiene dias de baja antes de alta. no puede superar 30 días) - DiasBajaDevengados (si tiene dias de baja despues de fecha alta)
        /// </summary>
        /// <param name="dias_Activos"></param>
        /// <returns></returns>
        public override decimal ObtenerDiasDevengados(decimal dias_Activos)
        {
            // Only when AplicaTrabajadorPracticasNoRemuneradas holds are days counted from the
            // recorded real working days. In that branch dias_Activos is not used, and it is
            // passed to the base implementation otherwise.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (this.Centro == null)
                {
                    // Centro and Ficha must be set before real days can be counted. Their absence
                    // raises an exception naming the missing object.
                    throw new NullReferenceException("Centro");
                }

                if (this.Ficha == null)
                {
                    throw new NullReferenceException("Ficha");
                }

                decimal diasTrabajados = 0;

                // El VariacionDiasJornadasRealesPracticas no puede ser null ni diasCotizados de 0
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    // A null variation, or one whose TotalDias is zero or negative, stops the
                    // calculation with a translated error. TotalDias is only checked here, and
                    // Dias feeds the count.
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                // Counts the real working days between FechaInicio and FechaFin, with no weekday
                // excluded, and subtracts the leave days already accrued. For example, 12 real
                // days with 2 leave days gives 10.
                diasTrabajados = DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(this.FechaInicio, this.FechaFin,
                                                                                                                                        this.VariacionDiasJornadasRealesPracticas.Dias,
                                                                                                                                        this.Ficha.DatosContrato, new List<DayOfWeek>()) - this.DiasBajaDevengados;

                // More leave days than real days would give a negative count, so the result is
                // clamped to zero.
                if (diasTrabajados < 0)
                {
                    return 0;
                }

                // A count of exactly 31 is replaced by DiasMesBases when the contract has a
                // Tarifa. For example, with a DiasMesBases of 30, a 31-day count becomes 30.
                if (diasTrabajados == 31 && this.Ficha != null && this.Ficha.DatosContrato != null)
                {
                    if (this.Ficha.DatosContrato.Tarifa.HasValue)
                    {
                        diasTrabajados = this.DiasMesBases;
                    }
                }

                // Counts from 0 to 30 are returned unchanged, as is a 31-day count when the
                // contract has no Tarifa.
                return diasTrabajados;
            }

            return base.ObtenerDiasDevengados(dias_Activos);
        }

        public override int ObtenerNumeroDiasDevengadosLunesAViernes(DateTime fechaInicio, DateTime fechaFin)
        {
            // When AplicaTrabajadorPracticasNoRemuneradas holds, the requested range is counted
            // from real working days with Saturday and Sunday excluded. Unlike
            // ObtenerDiasDevengados, leave days are not subtracted and the result is not clamped.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                // El VariacionDiasJornadasRealesPracticas no puede ser null ni diasCotizados de 0
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    // The variation must exist and have a positive TotalDias. Otherwise the same
                    // translated error is raised as in ObtenerDiasDevengados.
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin,
                                                                                                this.VariacionDiasJornadasRealesPracticas.Dias,
                                                                                                this.Ficha.DatosContrato,
                                                                                                new List<DayOfWeek>(){ DayOfWeek.Saturday, DayOfWeek.Sunday });
            }

            return base.ObtenerNumeroDiasDevengadosLunesAViernes(fechaInicio, fechaFin);
        }

        public override int ObtenerNumeroDiasDevengadosLunesASabado(DateTime fechaInicio, DateTime fechaFin)
        {
            // Same counting as the Monday-to-Friday version, except that only Sunday is excluded.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                // El VariacionDiasJornadasRealesPracticas no puede ser null ni diasCotizados de 0
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    // The same variation check applies before Monday-to-Saturday days are counted.
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin,
                                                                                                this.VariacionDiasJornadasRealesPracticas.Dias,
                                                                                                this.Ficha.DatosContrato,
                                                                                                new List<DayOfWeek>(){ DayOfWeek.Sunday });
            }

            return base.ObtenerNumeroDiasDevengadosLunesASabado(fechaInicio, fechaFin);
        }

        protected override decimal ObtenerDiasTrabajados()
        {
            // When AplicaTrabajadorPracticasNoRemuneradas holds, the days worked are all recorded
            // real days between FechaInicio and FechaFin, with no weekday excluded and no leave
            // days subtracted.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                // El VariacionDiasJornadasRealesPracticas no puede ser null ni diasCotizados de 0
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    // Like the other real-day overrides, this one refuses to count without a
                    // variation holding a positive TotalDias.
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(
                    this.FechaInicio,
                    this.FechaFin,
                    this.VariacionDiasJornadasRealesPracticas.Dias,
                    this.Ficha.DatosContrato,
                    new List<DayOfWeek>());

            }

            // Without an unpaid internship, the inherited way of counting days worked is kept
            // unchanged.
            return base.ObtenerDiasTrabajados();
        }

        #endregion
    }
}
