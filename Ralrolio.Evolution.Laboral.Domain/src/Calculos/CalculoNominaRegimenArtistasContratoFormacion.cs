/*
 * Builds the Social Security lines of a payslip for training contracts by overriding a base
 * calculator. Each quota starts from a fixed amount in CotizacionFormacion. Only when
 * AplicaIncrementoCuotaFija holds does it add a percentage of the part of the base above a
 * prorated minimum. The constructor stores the CommonCotizacion and the ficha's calculation
 * indicators, which the Get* quota methods and Aplica* checks read.
 * OnAplicarPorcentajesDeCotizacion writes company contributions and worker deductions into Nomina;
 * the unused-holiday variant writes matching lines into a settlement. Minimum and maximum bases
 * collapse to one prorated value, and unpaid interns' day counts come from recorded real workdays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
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
namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Overrides the bases, the quota application and the day counts of
    /// CalculoNominaRegimenArtistas. The CrearYAnyadir* helpers, the Aplica* checks and the Exceso*
    /// amounts used below are inherited, not defined here.
    /// </summary>
    public class CalculoNominaRegimenArtistasContratoFormacion : CalculoNominaRegimenArtistas
    {

        /// <summary>
        /// Holds the CommonCotizacion passed to the constructor, which also goes to the base
        /// constructor. Besides CotizacionFormacion, it supplies the worker and company solidarity
        /// rates for the three excess tramos. Because the setter is public, replacing it changes
        /// every quota read afterwards.
        /// </summary>
        public CommonCotizacion BasesCotizacion { get; set; }

        /// <summary>
        /// Read through BasesCotizacion on every access, so it throws NullReferenceException while
        /// BasesCotizacion is null. Both Aplicar methods test it for null before any Get* method
        /// dereferences it.
        /// </summary>
        public override CotizacionFormacion CotizacionFormacion
        {
            get
            {
                return this.BasesCotizacion.CotizacionFormacion;
            }
        }

        /// <summary>
        /// Taken from ficha.DatosParametros and left null when the ficha has no parameters.
        /// AplicaCotizacionDesempleo treats null as no unemployment contribution, while the
        /// professional-contingency block of OnAplicarPorcentajesDeCotizacion throws instead.
        /// </summary>
        private IndicadoresCalculo IndicadoresCalculo { get; set; }

        /// <summary>
        /// The CC total is the normalised base with nothing deducted for IT or ERE days.
        /// BCCDiasAlta is the variant that subtracts them.
        /// </summary>
        public override decimal BCCTotal
        {
            get { return BCCNormalizada; }
        }

        /// <summary>
        /// Removes two parts from the normalised BCP: the share for temporary incapacity over all
        /// its days and, when positive, the ERE base. What is left is the base for days actually
        /// worked in active employment. For example, BCPNormalizada 1200 with 400 of IT and 100 of
        /// ERE gives 700. Nothing clamps the result at zero.
        /// </summary>
        public override decimal BCPDiasAlta
        {
            get
            {
                decimal result = this.BCPNormalizada;



                // Without an IT calculation, no incapacity amount is deducted.
                if (this.CalculoPrestacionesIT != null)
                {
                    result -= this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }

                // A zero or negative ERE base is skipped rather than added back to the result.
                if (this.BCPDiasEre > 0)
                {
                    result -= this.BCPDiasEre;
                }

                return result;
            }
        }
        /// <summary>
        /// Same pattern as BCPDiasAlta on the CC side, using the incapacity and ERE amounts of the
        /// BCC: 1300 with 300 of IT and no ERE gives 1000.
        /// </summary>
        public override decimal BCCDiasAlta
        {
            get
            {
                decimal result = this.BCCNormalizada;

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
        /// Starts from the normalised unemployment base but deducts the BCP figures for IT and ERE.
        /// The Fogasa and vocational-training variants below do the same, so all three subtract
        /// exactly what BCPDiasAlta subtracts.
        /// </summary>
        public override decimal BaseDesempleoDiasAlta
        {
            get
            {
                decimal result = this.BaseDesempleoNormalizada;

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
        /// Same deductions as BaseDesempleoDiasAlta, applied to the normalised Fogasa base.
        /// </summary>
        public override decimal BaseFogasaDiasAlta
        {
            get
            {
                decimal result = this.BaseFogasaNormalizada;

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
        /// Same deductions as BaseDesempleoDiasAlta, applied to the normalised vocational-training
        /// base.
        /// </summary>
        public override decimal BaseFormacionProfesionalDiasAlta
        {
            get
            {
                decimal result = this.BaseFormacionProfesionalNormalizada;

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
        /// The BCP total is the normalised BCP. The unemployment, training and Fogasa totals below
        /// return this same value, so one base drives all three company quotas in
        /// OnAplicarPorcentajesDeCotizacion.
        /// </summary>
        public override decimal BCPTotal
        {
            get { return BCPNormalizada; }
        }

        /// <summary>
        /// Equals BCPTotal rather than a base of its own, so changing BCPNormalizada changes the
        /// company unemployment base too.
        /// </summary>
        public override decimal BaseDesempleoTotal
        {
            get { return BCPTotal; }
        }

        public override decimal BaseFormacionProfesionalTotal
        {
            get { return BCPTotal; }
        }

        public override decimal BaseFogasaTotal
        {
            get { return BCPTotal; }
        }

        /// <summary>
        /// Fixed 30-day month used in two places. It prorates the monthly minimum in
        /// ObtenerMinimoMesCalculadoCC and the related limits and in BRDCC. It also replaces a
        /// 31-day count in ObtenerDiasDevengados.
        /// </summary>
        public override decimal DiasMesBases
        {
            get
            {
                return 30;
            }
        }

        /// <summary>
        /// Passes every argument to the base constructor, then keeps porcentajeCotizacion as
        /// BasesCotizacion. The ficha must not be null, because ficha.DatosParametros is read
        /// directly.
        /// </summary>
        protected internal CalculoNominaRegimenArtistasContratoFormacion(CommonCotizacion porcentajeCotizacion, IRepositoryFactory repositoryFactory,
            IConceptosCalculadosService conceptosCalculadosService, DateTime fechaInicio,
            DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro)
            : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService, fechaInicio,
                   fechaFin, trabajador, contrato, ficha, centro)
        {
            this.BasesCotizacion = porcentajeCotizacion;

            if (ficha.DatosParametros != null)
            {
                this.IndicadoresCalculo = ficha.DatosParametros.IndicadoresCalculo;
            }
        }

        /// <summary>
        /// True only when bases apply, indicators exist and CotizaDesempleo is set. The null test
        /// comes before CotizaDesempleo is read, so a ficha without parameters yields false instead
        /// of an exception.
        /// </summary>
        public override bool AplicaCotizacionDesempleo()
        {
            return AplicaBasesCotizacion() && IndicadoresCalculo != null && IndicadoresCalculo.CotizaDesempleo;
        }

        /// <summary>
        /// Adds the month's contribution lines to Nomina in order: common contingencies (CC, MEI,
        /// solidarity excess, internship reduction); accident IT and IMS; then the professional
        /// block (unemployment, training, Fogasa); then extra hours. Nothing is added unless
        /// AplicaBasesCotizacion holds. Lines whose quota is zero or less are left out. The worker
        /// CC, MEI, unemployment, training and Fogasa deductions are skipped when maternity,
        /// paternity, pregnancy risk, ERE or domestic-employee IT applies. The matching company
        /// contributions are still added.
        /// </summary>
        protected override void OnAplicarPorcentajesDeCotizacion()
        {
            if (AplicaBasesCotizacion())
            {
                // Checked once up front because every Get* method reads CotizacionFormacion. The
                // error text comes from a translated resource label.
                if (CotizacionFormacion == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                }


                if (AplicaContingenciasComunes())
                {
                    // The company CC quota is measured on BCCTotal, while the worker quota below
                    // uses BCCTrabajador. Both lines are recorded as PorcentajeBCC concepts.
                    decimal cuotaCC = GetCuotaCCEmpresa(BCCTotal);

                    if (cuotaCC > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresa);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaCC, BCCTotal, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    decimal cuotaCCTrabajador = GetCuotaCCTrabajador(BCCTrabajador);

                    // The worker line is suppressed under maternity, paternity, pregnancy risk,
                    // ERE or domestic-employee IT, even when its quota is positive.
                    if (cuotaCCTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajador);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaCCTrabajador, BCCTrabajador, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    // MEI quotas are flat amounts that do not depend on any base. BCCTotal and
                    // BCCTrabajador only travel with the line as its base argument.
                    decimal cuotaMEIEmpresa = GetCuotaMEIEmpresa();
                    if (cuotaMEIEmpresa > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaMEI);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaMEIEmpresa, BCCTotal, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    decimal cuotaMEITrabajador = GetCuotaMEITrabajador();

                    if (cuotaMEITrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorMEI);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaMEITrabajador, BCCTrabajador, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    // Cotización solidaridad para bases superiores a bases máximas
                    if (ExcesoBCCTramo1 > 0)
                    {
                        // This block and the two after it share one pattern. For each tramo with a
                        // positive excess, they add a worker deduction and a company contribution,
                        // using that tramo's rates from BasesCotizacion and the excess as base.
                        // Unlike the CC lines above, these are not suppressed for maternity, ERE
                        // or domestic-employee IT.
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST1);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1, ExcesoBCCTramo1, false, TipoConceptoEnum.PorcentajeBCC, Nomina);

                        var conceptoSalarial2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST1);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial2.Codigo.ToString(), conceptoSalarial2.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1, ExcesoBCCTramo1, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    if (ExcesoBCCTramo2 > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST2);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2, ExcesoBCCTramo2, false, TipoConceptoEnum.PorcentajeBCC, Nomina);

                        var conceptoSalarial2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST2);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial2.Codigo.ToString(), conceptoSalarial2.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2, ExcesoBCCTramo2, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    if (ExcesoBCCTramo3 > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST3);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3, ExcesoBCCTramo3, false, TipoConceptoEnum.PorcentajeBCC, Nomina);

                        var conceptoSalarial2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST3);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial2.Codigo.ToString(), conceptoSalarial2.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3, ExcesoBCCTramo3, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    // Reducciones por Trabajadores en prácticas. BonificacionSeguridadSocial.ReduccionTrabajadorPracticas
                    if (AplicaTrabajadorPracticas())
                    {
                        // Must run after the CC lines above, because it looks up the company and
                        // worker CC concepts already added to Nomina by their numeric code. If
                        // either line was not added (quota not positive, or deduction suppressed),
                        // FirstOrDefault passes null in its place.
                        AnyadirBonificacionReduccionPracticas(Nomina,
                           Nomina.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()).FirstOrDefault(),
                           Nomina.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()).FirstOrDefault());
                    }
                }

                // Accident contributions for IT and IMS are company-only and measured on BCPTotal.
                // Both concepts are fetched even when neither quota turns out positive.
                if (AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {

                    var conceptoSalarialIT = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresa);
                    var conceptoSalarialIMS = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresa);

                    // Under the increment rule, the excess of BCPTotal is still measured against
                    // the CC minimum inside GetCuotaITEmpresa.
                    decimal cuotaIT = GetCuotaITEmpresa(BCPTotal);


                    if (cuotaIT > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialIT.Codigo.ToString(),
                           conceptoSalarialIT.Descripcion, cuotaIT, BCPTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                    }

                    decimal cuotaIMS = GetCuotaIMSEmpresa(BCPTotal);
                    if (cuotaIMS > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialIMS.Codigo.ToString(),
                           conceptoSalarialIMS.Descripcion, cuotaIMS, BCPTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                    }
                }

                if (AplicaContingenciasProfesionales())
                {
                    // Unlike the CC block, a missing IndicadoresCalculo stops the calculation here
                    // with an exception, before any unemployment, training or Fogasa line is
                    // added.
                    if (IndicadoresCalculo == null)
                    {
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                    }

                      if (AplicaCotizacionDesempleo())
                    {
                        Entities.Maestros.ConceptoSalarial conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajador);
                        Entities.Maestros.ConceptoSalarial conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresa);
                        // The worker deduction uses BaseDesempleo, while the company quota below
                        // uses BaseDesempleoTotal, which equals BCPTotal. Either base only changes
                        // the quota when the fixed-quota increment applies; otherwise it is just
                        // the line's base.
                        decimal cuotaDesempleoTrabajador = GetCuotaDesempleoTrabajador(BaseDesempleo);
                        if (cuotaDesempleoTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                        {
                            CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(),
                            conceptoSalarial.Descripcion, cuotaDesempleoTrabajador, BaseDesempleo, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }

                        // GetCuotaDesempleoEmpresa reads Contrato before its increment test, so
                        // this call needs a contract.
                        decimal cuotaDesempleoEmpresa = this.GetCuotaDesempleoEmpresa(BaseDesempleoTotal);
                        if (cuotaDesempleoEmpresa > 0)
                        {
                            CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(),
                            conceptoSalarialEmpresa.Descripcion, cuotaDesempleoEmpresa, BaseDesempleoTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }
                    }

                    // Same structure as the unemployment block: the worker quota on
                    // BaseFormacionProfesional, the company quota on
                    // BaseFormacionProfesionalTotal.
                    if (AplicaCotizacionFormacionProfesional())
                    {
                        Entities.Maestros.ConceptoSalarial conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador);
                        Entities.Maestros.ConceptoSalarial conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa);

                        decimal cuotaFormacionTrabajador = GetCuotaFormacionTrabajador(BaseFormacionProfesional);
                        if (cuotaFormacionTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                        {
                            CrearYAnyadirConceptoDeduccionSeguridadSocial(
                               conceptoSalarial.Codigo.ToString(),
                               conceptoSalarial.Descripcion, cuotaFormacionTrabajador, BaseFormacionProfesional, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }

                        decimal cuotaFormacionEmpresa = this.GetCuotaFormacionEmpresa(BaseFormacionProfesionalTotal);
                        if (cuotaFormacionEmpresa > 0)
                        {
                            CrearYAnyadirAportacionSeguridadSocialEmpresa(
                               conceptoSalarialEmpresa.Codigo.ToString(),
                               conceptoSalarialEmpresa.Descripcion, cuotaFormacionEmpresa, BaseFormacionProfesionalTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }
                    }

                    // The company Fogasa line uses BaseFogasaTotal (equal to BCPTotal), and the
                    // worker line below uses BaseFogasa.
                    if (AplicaCotizacionFondoGarantiaSocial())
                    {
                        Entities.Maestros.ConceptoSalarial conceptoSalarialTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFogasaTrabajador);
                        Entities.Maestros.ConceptoSalarial conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresa);
                        decimal cuotaFogasaEmpresa = this.GetCuotaFogasaEmpresa(BaseFogasaTotal);

                        if (cuotaFogasaEmpresa > 0)
                        {
                            CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(),
                               conceptoSalarialEmpresa.Descripcion, cuotaFogasaEmpresa, BaseFogasaTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }

                        decimal cuotaFogasaTrabajador = this.GetCuotaFogasaTrabajador(BaseFogasa);
                        if (cuotaFogasaTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                        {
                            CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialTrabajador.Codigo.ToString(),
                               conceptoSalarialTrabajador.Descripcion, cuotaFogasaTrabajador, BaseFogasa, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }
                    }
                }

                // Normal and structural extra-hours contributions are added after every quota
                // above, still only when AplicaBasesCotizacion holds.
                AnyadirAportacionAdicionalHorasExtraNormales(true, true);

				AnyadirAportacionAdicionalHorasExtraEstructurales(true, true);

            }

        }

        /// <summary>
        /// Adds unused-holiday contribution lines to the settlement finiquito, using the caller's
        /// CC and CP holiday bases instead of the monthly ones. Each quota line built from a
        /// holiday base also requires that base to be positive. Compared with the monthly method,
        /// accident lines come first and Fogasa has only a company line. The worker CC and MEI
        /// deductions are not suppressed for maternity or ERE. Unemployment, training and Fogasa
        /// sit outside any contingencias-profesionales check, and no exception is raised for a null
        /// IndicadoresCalculo.
        /// </summary>
        protected override void OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas(Sueldo finiquito, decimal baseVacacionesCC, decimal baseVacacionesCP)
        {
            if (AplicaBasesCotizacion())
            {
                if (CotizacionFormacion == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                }

                // Accident IT and IMS use the CP holiday base.
                if (AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {
                    var conceptoSalarialIT = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas);
                    var conceptoSalarialIMS = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas);

                    decimal cuotaIT = GetCuotaITEmpresa(baseVacacionesCP);

                    // A fixed quota can be positive even when the holiday base is zero, so the
                    // extra base test keeps such a line out of the settlement.
                    if (cuotaIT > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialIT.Codigo.ToString(),
                           conceptoSalarialIT.Descripcion, cuotaIT, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    decimal cuotaIMS = GetCuotaIMSEmpresa(baseVacacionesCP);
                    if (cuotaIMS > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialIMS.Codigo.ToString(),
                           conceptoSalarialIMS.Descripcion, cuotaIMS, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                }

                // CC, MEI and solidarity lines use the CC holiday base, with the holiday-specific
                // concept codes.
                if (AplicaContingenciasComunes())
                {
                    decimal cuotaCC = GetCuotaCCEmpresa(baseVacacionesCC);
                    if (cuotaCC > 0 && baseVacacionesCC > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaCC, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    decimal cuotaCCTrabajador = GetCuotaCCTrabajador(baseVacacionesCC);

                    // Unlike the monthly method, this worker CC deduction is not suppressed for
                    // maternity, paternity, pregnancy risk, ERE or domestic-employee IT.
                    if (cuotaCCTrabajador > 0 && baseVacacionesCC > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaCCTrabajador, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    decimal cuotaMEIEmpresa = GetCuotaMEIEmpresa();
                    if (cuotaMEIEmpresa > 0 && baseVacacionesCC > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaMEIEmpresa, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    decimal cuotaMEITrabajador = GetCuotaMEITrabajador();

                    if (cuotaMEITrabajador > 0 && baseVacacionesCC > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaMEITrabajador, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // Cotización solidaridad para bases superiores a bases máximas
                    if (ExcesoBCCVacacionesTramo1 > 0)
                    {
                        // Uses the holiday excess amounts ExcesoBCCVacacionesTramo1 to Tramo3,
                        // with the same tramo rates from BasesCotizacion as the monthly method.
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST1);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1, ExcesoBCCVacacionesTramo1, false, TipoConceptoEnum.PorcentajeBCC, finiquito);

                        var conceptoSalarial2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST1);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial2.Codigo.ToString(), conceptoSalarial2.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1, ExcesoBCCVacacionesTramo1, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    if (ExcesoBCCVacacionesTramo2 > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST2);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2, ExcesoBCCVacacionesTramo2, false, TipoConceptoEnum.PorcentajeBCC, finiquito);

                        var conceptoSalarial2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST2);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial2.Codigo.ToString(), conceptoSalarial2.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2, ExcesoBCCVacacionesTramo2, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    if (ExcesoBCCVacacionesTramo3 > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST3);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3, ExcesoBCCVacacionesTramo3, false, TipoConceptoEnum.PorcentajeBCC, finiquito);

                        var conceptoSalarial2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST3);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial2.Codigo.ToString(), conceptoSalarial2.Descripcion, BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3, ExcesoBCCVacacionesTramo3, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // These bonus calls search finiquito for the holiday CC concepts added above,
                    // so they must stay after them; each receives the CC holiday base twice. The
                    // calls to AnyadirBonificacionAdicionalSolidaridadPorJubilacion, the
                    // firefighter bonus and the funcionarios bonus appear only in this holiday
                    // method, not in the monthly one.
                    if (AplicaCotizacionAdicionalSolidaridadPorJubililacion())
                    {
                        AnyadirBonificacionAdicionalSolidaridadPorJubilacion(finiquito, baseVacacionesCC, baseVacacionesCC,
                          finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                          finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());
                    }
                    if (this.AplicaCotizacionAdicionalPorJubilacionBomberos())
                    {
                        this.AnyadirBonificacionCotizacionAdicionalJubilacionBomberos(finiquito,
                            baseVacacionesCC,
                            baseVacacionesCC,
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());
                    }

                    // One call covers all three funcionarios and interinos cases; the bonus is
                    // added once even if more than one check holds.
                    if (AplicaFuncionariosIntegradosAyuntamientos() || AplicaFuncionariosNuevoIngresoAyuntamientos() || AplicaInterinosIntegradosAyuntamientos())
                    {
                        this.AnyadirBonificacionCotizacionFuncionarios(finiquito,
                            baseVacacionesCC,
                            baseVacacionesCC,
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());
                    }

                    // Same lookup as the monthly internship reduction, but against the holiday CC
                    // concepts in finiquito.
                    if (AplicaTrabajadorPracticas())
                    {
                        // Reducciones por Trabajadores en prácticas. BonificacionSeguridadSocial.ReduccionTrabajadorPracticas
                        AnyadirBonificacionReduccionPracticas(finiquito,
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());
                    }
                }

                // For unused holidays only a company Fogasa line is added, on the CP holiday base.
                if (AplicaCotizacionFondoGarantiaSocial())
                {
                    Entities.Maestros.ConceptoSalarial conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas);
                    decimal cuotaFogasaEmpresa = this.GetCuotaFogasaEmpresa(baseVacacionesCP);
                    if (cuotaFogasaEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(),
                           conceptoSalarialEmpresa.Descripcion, cuotaFogasaEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                // Training lines use the CP holiday base for both worker and company.
                if (AplicaCotizacionFormacionProfesional())
                {

                    Entities.Maestros.ConceptoSalarial conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas);
                    Entities.Maestros.ConceptoSalarial conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas);

                    decimal cuotaFormacionTrabajador = GetCuotaFormacionTrabajador(baseVacacionesCP);


                    // Unlike the CC holiday deduction, the training and unemployment worker
                    // deductions keep the maternity, ERE and domestic-employee IT suppression.
                    if (cuotaFormacionTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaFormacionTrabajador, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    decimal cuotaFormacionEmpresa = this.GetCuotaFormacionEmpresa(baseVacacionesCP);
                    if (cuotaFormacionEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(), conceptoSalarialEmpresa.Descripcion, cuotaFormacionEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                if (AplicaCotizacionDesempleo())
                {
                    Entities.Maestros.ConceptoSalarial conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas);
                    Entities.Maestros.ConceptoSalarial conceptoSalarialEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas);

                    // The contract is checked after the two concepts are fetched but before the
                    // quotas, because GetCuotaDesempleoEmpresa reads
                    // Contrato.PorcentajeDesempleoEmpresa.
                    if (Contrato == null)
                    {
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CalculoNoDefinidoContrato"));
                    }


                    decimal cuotaDesempleoTrabajador = GetCuotaDesempleoTrabajador(baseVacacionesCP);
                    if (cuotaDesempleoTrabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, cuotaDesempleoTrabajador, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    decimal cuotaDesempleoEmpresa = this.GetCuotaDesempleoEmpresa(baseVacacionesCP);
                    if (cuotaDesempleoEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresa.Codigo.ToString(), conceptoSalarialEmpresa.Descripcion, cuotaDesempleoEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

            }
        }

        #region TARIFAS

        /// <summary>
        /// Starts from the fixed company CC amount. For unpaid interns it uses a daily amount times
        /// DiasCotizados, capped at the monthly limit: a daily 2.00 over 20 days gives 40.00, cut
        /// to 35.00 if that is the limit. Then, when AplicaIncrementoCuotaFija holds and bc exceeds
        /// the prorated minimum, the excess times PorcentajeContingenciasComunesEmpresa / 100 is
        /// added. For example, bc 1800 over a minimum of 1500 at 20 adds 60.00. The result is
        /// rounded with Redondear.
        /// </summary>
        private decimal GetCuotaCCEmpresa(decimal bc)
        {
            decimal cuota = CotizacionFormacion.ContingenciasComunesEmpresa;

            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                cuota = CotizacionFormacion.ImporteDiarioContingenciasComunesEmpresa * DiasCotizados;
                if (cuota > CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa)
                {
                    cuota = CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa;
                }
            }

            // The minimum is recomputed from DiasCotizados both for the test and for the
            // subtraction.
            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeContingenciasComunesEmpresa / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Unpaid interns pay no worker CC. Otherwise the fixed worker amount is reduced when
        /// AplicaTrabajadorPracticas holds: 10.00 with PorcentajeReduccionContingenciasComunes 50
        /// gives 5.00. AplicaIncrementoCuotaFija returns false for practicas, so a reduced amount
        /// never also receives the increment.
        /// </summary>
        private decimal GetCuotaCCTrabajador(decimal bc)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            decimal cuota = CotizacionFormacion.ContingenciasComunesTrabajador;

            //reduccion por colectivos, p.e. trabajadores en prácticas
            if (AplicaTrabajadorPracticas())
            {
                cuota = cuota - (cuota * CotizacionFormacion.PorcentajeReduccionContingenciasComunes) / 100;
            }

            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeContigenciasComunesTrabajador / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Follows the same three steps as GetCuotaCCEmpresa, with the IT daily amount, the IT
        /// monthly limit and PorcentajeIT. The excess is measured against the CC minimum, which in
        /// this class equals the CP minimum.
        /// </summary>
        private decimal GetCuotaITEmpresa(decimal bc)
        {
            decimal cuota = CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesITEmpresa;

            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                cuota = CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesITEmpresa * DiasCotizados;
                if (cuota > CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa)
                {
                    cuota = CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa;
                }
            }

            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeIT / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Same steps as GetCuotaITEmpresa, using the IMS daily amount, the IMS monthly limit and
        /// PorcentajeIMS.
        /// </summary>
        private decimal GetCuotaIMSEmpresa(decimal bc)
        {
            decimal cuota = CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;

            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                cuota = CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa * DiasCotizados;
                if (cuota > CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa)
                {
                    cuota = CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;
                }
            }

            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeIMS / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Returns 0 for unpaid interns. Otherwise it returns the fixed worker unemployment amount,
        /// plus the excess over the CC minimum at PorcentajeDesempleoTrabajador when the increment
        /// rule holds.
        /// </summary>
        private decimal GetCuotaDesempleoTrabajador(decimal bc)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }
            decimal cuota = CotizacionFormacion.DesempleoTrabajador;

            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeDesempleoTrabajador / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Returns 0 for unpaid interns before Contrato is touched. Otherwise it returns the fixed
        /// company unemployment amount, plus the excess at a rate derived from the contract.
        /// </summary>
        private decimal GetCuotaDesempleoEmpresa(decimal bc)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }
            decimal cuota = CotizacionFormacion.DesempleoEmpresa;
            // The rate comes from the contract and ficha, then passes through
            // AplicarPorcentajeDesempleoEmpresa. It is computed before the increment test, so
            // Contrato must be set even when no increment applies.
            decimal porcentajeDesempleo = this.Contrato.PorcentajeDesempleoEmpresa(PorcentajesCotizacion, Ficha);
            porcentajeDesempleo = AplicarPorcentajeDesempleoEmpresa(porcentajeDesempleo);

            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * porcentajeDesempleo / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Same pattern as GetCuotaDesempleoTrabajador, with the fixed training amount and
        /// PorcentajeFormacionTrabajador.
        /// </summary>
        private decimal GetCuotaFormacionTrabajador(decimal bc)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            decimal cuota = CotizacionFormacion.FormacionProfesionalTrabajador;

            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeFormacionTrabajador / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Unlike the worker variant, the increment rate is read straight from
        /// PorcentajesCotizacion.FormacionProfesionalEmpresa.
        /// </summary>
        private decimal GetCuotaFormacionEmpresa(decimal bc)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            decimal cuota = CotizacionFormacion.FormacionProfesionalEmpresa;

            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * this.PorcentajesCotizacion.FormacionProfesionalEmpresa / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// The increment rate is PorcentajesCotizacion.FondoGarantiaSalarialEmpresa, applied to the
        /// excess of bc over the CC minimum.
        /// </summary>
        private decimal GetCuotaFogasaEmpresa(decimal bc)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            decimal cuota = CotizacionFormacion.FondoGarantiaSalarialEmpresa;

            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * this.PorcentajesCotizacion.FondoGarantiaSalarialEmpresa / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Worker Fogasa uses the fixed worker amount and
        /// PorcentajesCotizacion.FondoGarantiaSalarialTrabajador for the increment. It is 0 for
        /// unpaid interns.
        /// </summary>
        private decimal GetCuotaFogasaTrabajador(decimal bc)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            decimal cuota = CotizacionFormacion.FondoGarantiaSalarialTrabajador;

            if (AplicaIncrementoCuotaFija)
            {
                if (bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
                {
                    //EXISTE INCREMENTO DE CUOTA FIJA
                    cuota += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * this.PorcentajesCotizacion.FondoGarantiaSalarialTrabajador / 100;
                }
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// The MEI quota is the flat worker amount when AplicaMEI holds, and 0 otherwise. It has no
        /// base, no increment and no unpaid-intern case, so it does not drop to 0 for unpaid
        /// interns.
        /// </summary>
        private decimal GetCuotaMEITrabajador()
        {
            decimal cuota = 0;
            if (AplicaMEI)
            {
                cuota = CotizacionFormacion.EquidadIntergeneracionalMEITrabajador;
            }

            return cuota.Redondear();
        }

        /// <summary>
        /// Company counterpart of GetCuotaMEITrabajador, with the same flat-amount rule.
        /// </summary>
        private decimal GetCuotaMEIEmpresa()
        {
            decimal cuota = 0;
            if (AplicaMEI)
            {
                cuota = CotizacionFormacion.EquidadIntergeneracionalMEIEmpresa;
            }

            return cuota.Redondear();
        }



        /// <summary>
        /// Decides whether the fixed quotas grow with the base. It is never true for practicas.
        /// Otherwise the worker must be in formación en alternancia for this ficha, and the period
        /// start must reach either an earlier cutoff in a non-IRPF calculation simulation or a
        /// later cutoff in any calculation. So a real payroll starting between the two cutoffs gets
        /// no increment.
        /// </summary>
        private bool AplicaIncrementoCuotaFija
        {
            get
            {
                if (AplicaTrabajadorPracticas())
                {
                    return false;
                }

                // aplicamos incremento cuota fija si es contrato de formación en alternancia y, o bien desde 01/01/2023 en simulación de cálculo que no sea de IRPF, o bien desde 01/05/2024
                return Trabajador.EsFormacionEnAlternancia(Ficha) && ((FechaInicio >= new DateTime(2023, 1, 1) && SimulacionCalculo && !SimulacionIRPF) || FechaInicio >= new DateTime(2024, 5, 1));
            }
        }
        #endregion

        /// <summary>
        /// Runs the base class bonuses first. It then applies three more calculators to Nomina in
        /// order: training hours, distance training hours and tutoring hours.
        /// </summary>
        protected override void AnyadirBonificacionesAdicionales()
        {
            base.AnyadirBonificacionesAdicionales();
            IBonificacionCalculator calculadorBonificacionHorasFormacion = BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacion();
            CalcularYAnyadirBonificacionASueldo(calculadorBonificacionHorasFormacion, Nomina);
            IBonificacionCalculator calculadorBonificacionHorasFormacionDistancia = BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacionDistancia();
            CalcularYAnyadirBonificacionASueldo(calculadorBonificacionHorasFormacionDistancia, Nomina);
            IBonificacionCalculator calculadorBonificacionHorasTutoria = BonificacionesCalculatorFactory.ObtenerCalculadorHorasTutoria();
            CalcularYAnyadirBonificacionASueldo(calculadorBonificacionHorasTutoria, Nomina);
        }

        /// <summary>
        /// Prorates the monthly minimum of minimums over a 30-day month and rounds: 1200 / 30 × 15
        /// = 600. The CP minimum and both maxima below return the same value, so for a given number
        /// of days the lower and upper limits of each base coincide.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            return (Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases * diasCotizadosAlta).Redondear();
        }

        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            return (Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases * diasCotizadosAlta).Redondear();
        }

        /// <summary>
        /// Same formula as the minimum, so the maximum CC base equals the minimum for the same
        /// days.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            return (Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases * diasCotizadosAlta).Redondear();
        }

        public override decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            return (Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases * diasCotizadosAlta).Redondear();
        }

        /// <summary>
        /// Returns the unrounded daily share of the monthly minimum of minimums, for example 1200 /
        /// 30 = 40. The variacion passed in does not affect the result.
        /// </summary>
        internal override decimal BRDCC(VariacionPeriodoIT variacion)
        {
            return Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases;
        }

        /// <summary>
        /// Delegates to BRDCC, so CC and CP give the same daily figure.
        /// </summary>
        internal override decimal BRDCP(VariacionPeriodoIT variacion)
        {
            return BRDCC(variacion);
        }

        /// <summary>
        /// For unpaid interns, accrued days come from the recorded real workdays, and dias_Activos
        /// is ignored. Centro, Ficha and a jornadas variation with positive TotalDias are required,
        /// and each missing one raises an exception. Baja days are subtracted and negative results
        /// become 0. A count of 31 becomes 30 when the contract data carries a Tarifa: 31 real
        /// days, no baja and a tarifa give 30. Other workers use the base calculation.
        /// </summary>
        public override decimal ObtenerDiasDevengados(decimal dias_Activos)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (this.Centro == null)
                {
                    throw new NullReferenceException("Centro");
                }

                if (Ficha == null)
                {
                    throw new NullReferenceException("Ficha");
                }

                decimal dias = 0;

                // A missing variation and one with no days are rejected with the same message.
                if (VariacionDiasJornadasRealesPracticas == null || VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                // No weekday is excluded here, unlike the Monday-to-Friday and Monday-to-Saturday
                // counts below.
                dias = DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(FechaInicio, FechaFin, VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek> { }) - DiasBajaDevengados;

                // More baja days than recorded workdays yields 0, not a negative count.
                if (dias < 0)
                {
                    return 0;
                }
                // Only an exact 31 is replaced, and only when DatosContrato has a Tarifa value;
                // otherwise 31 is returned as counted.
                if (dias == 31)
                {
                    if (Ficha != null)
                    {
                        if (Ficha.DatosContrato != null)
                        {
                            if (Ficha.DatosContrato.Tarifa.HasValue == true)
                            {
                                dias = this.DiasMesBases;
                            }
                        }
                    }
                }

                return dias;
            }

            // Workers who are not unpaid interns keep the inherited day count based on
            // dias_Activos.
            return base.ObtenerDiasDevengados(dias_Activos);
        }

        /// <summary>
        /// For unpaid interns, counts the recorded real workdays in the given range, excluding
        /// Saturdays and Sundays. The empty-variation check is the same as in
        /// ObtenerDiasDevengados.
        /// </summary>
        public override int ObtenerNumeroDiasDevengadosLunesAViernes(DateTime fechaInicio, DateTime fechaFin)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (VariacionDiasJornadasRealesPracticas == null || VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                // tenemos que sacar únicamente los días de lunes a viernes
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin, VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek> { DayOfWeek.Saturday, DayOfWeek.Sunday });
            }
            return base.ObtenerNumeroDiasDevengadosLunesAViernes(fechaInicio, fechaFin);
        }

        /// <summary>
        /// Same as the Monday-to-Friday count, but only Sundays are excluded.
        /// </summary>
        public override int ObtenerNumeroDiasDevengadosLunesASabado(DateTime fechaInicio, DateTime fechaFin)
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (VariacionDiasJornadasRealesPracticas == null || VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                // tenemos que sacar únicamente los días de lunes a sáb
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin, VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek> { DayOfWeek.Sunday });
            }

            return base.ObtenerNumeroDiasDevengadosLunesASabado(fechaInicio, fechaFin);
        }

        /// <summary>
        /// Worked days for unpaid interns count the recorded real workdays over the whole period
        /// with no weekday excluded. Unlike ObtenerDiasDevengados, baja days are not subtracted and
        /// 31 is not adjusted to 30.
        /// </summary>
        protected override decimal ObtenerDiasTrabajados()
        {
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (VariacionDiasJornadasRealesPracticas == null || VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }

                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(FechaInicio, FechaFin, VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek> { });
            }
            return base.ObtenerDiasTrabajados();
        }
    }
}
