/*
 * Works out the Social Security contribution lines for a worker in the Taurinos regime whose rates
 * come from the CotizacionFormacion table, on top of CalculoNominaRegimenTaurinos. The constructor
 * keeps the contribution tables and the card's calculation flags. The base overrides reduce
 * normalized bases by IT and ERE portions, and the totals feed the private GetCuota helpers.
 * OnAplicarPorcentajesDeCotizacion appends company contributions and worker deductions to Nomina,
 * and the holiday variant does the same on a settlement using bases given by the caller. When
 * AplicaTrabajadorPracticasNoRemuneradas holds, day counts come from the real-workday variation
 * and quotas switch to daily amounts capped monthly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class CalculoNominaRegimenTaurinosContratoFormacion: CalculoNominaRegimenTaurinos
    {
        /// <summary>
        /// Contribution tables passed to the constructor. CotizacionFormacion and the three
        /// solidarity tranche values are read from it, so it must be set before any quota is
        /// computed; otherwise those reads throw NullReferenceException.
        /// </summary>
        public CommonCotizacion BasesCotizacion { get; set; }

        /// <summary>
        /// Points the base class's CotizacionFormacion at the tables held in BasesCotizacion. Every
        /// GetCuota helper starts from this object, and both apply methods throw
        /// InvalidOperationException with a translated message when it is null.
        /// </summary>
        public override CotizacionFormacion CotizacionFormacion
        {
            get { return this.BasesCotizacion.CotizacionFormacion; }
        }

        /// <summary>
        /// Calculation flags taken from the worker's card. It stays null when the card has no
        /// DatosParametros. In that case AplicaCotizacionDesempleo returns false, and the
        /// professional block of OnAplicarPorcentajesDeCotizacion throws before computing anything.
        /// </summary>
        private IndicadoresCalculo IndicadoresCalculo { get; set; }

        /// <summary>
        /// Fixed month length used as the divisor when prorating the tarifa minimum. With a monthly
        /// minimum of 1200, ObtenerMinimoMesCalculadoCC(15) gives 1200 / 30 * 15 = 600.
        /// ObtenerDiasDevengados also uses this value when it rounds 31 accrued practice days.
        /// </summary>
        public override decimal DiasMesBases
        {
            get
            {
                return 30;
            }
        }

        /// <summary>
        /// The total common base is the normalized base alone, with no IT or ERE deduction. Company
        /// common and MEI contributions are recorded against this figure.
        /// </summary>
        public override decimal BCCTotal
        {
            get
            {
                return this.BCCNormalizada;
            }
        }

        /// <summary>
        /// Obtiene la base de contingencias profesionales (de accidentes de trabajo y enfermedades profesionales)
        /// en función del número de días de cotización
        /// </summary>
        public override decimal BCPDiasAlta
        {
            // Starts from the normalized professional base. It subtracts the IT share computed
            // over all days of the period when an IT calculation exists, then subtracts the ERE
            // days base when that is positive. Example: 1500 normalized, 300 IT and 200 ERE gives
            // 1000. No floor is applied, so deductions larger than the base give a negative value.
            get
            {
                decimal bcp_dias_alta = this.BCPNormalizada;

                //Quitamos la parte de la base de contigencias profesionales del complemento
                //de IT calculado en todos los días del periodo
                if (this.CalculoPrestacionesIT != null)
                {
                    bcp_dias_alta = bcp_dias_alta - this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                //Ahora quitamos la base de las horas ERE si las hubiera
                if (this.BCPDiasEre > 0)
                {
                    bcp_dias_alta -= this.BCPDiasEre;
                }

                return bcp_dias_alta;
            }
        }

        /// <summary>
        /// Obtiene la base de contingencias comunes
        /// en función del número de días de cotización
        /// </summary>
        public override decimal BCCDiasAlta
        {
            // Same three-step reduction as BCPDiasAlta, on the common side: BCCNormalizada minus
            // the common IT all-days share minus BCCDiasEre. Example: 1800 - 400 with no ERE days
            // gives 1400.
            get
            {
                decimal bcc = this.BCCNormalizada;

                if (this.CalculoPrestacionesIT != null)
                {
                    bcc = bcc - this.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }
                //Ahora quitamos la base de las horas ERE si las hubiera
                if (this.BCCDiasEre > 0)
                {
                    bcc -= this.BCCDiasEre;
                }

                return bcc;
            }
        }

        /// <summary>
        /// Obtiene la base de desempleo
        /// en función del número de días de cotización
        /// </summary>
        public override decimal BaseDesempleoDiasAlta
        {
            // Starts from the unemployment normalized base but subtracts the professional IT share
            // and BCPDiasEre, the same deductions as BCPDiasAlta. Example: 1600 - 300 - 200 =
            // 1100.
            get
            {
                decimal bcp_dias_alta = this.BaseDesempleoNormalizada;

                if (this.CalculoPrestacionesIT != null)
                {
                    bcp_dias_alta = bcp_dias_alta - this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                //Ahora quitamos la base de las horas ERE si las hubiera
                if (this.BCPDiasEre > 0)
                {
                    bcp_dias_alta -= this.BCPDiasEre;
                }

                return bcp_dias_alta;
            }
        }

        /// <summary>
        /// Obtiene la base del fondo de garantía salarial
        /// en función del número de días de cotización
        /// </summary>
        public override decimal BaseFogasaDiasAlta
        {
            // FOGASA days base: the FOGASA normalized base reduced by the professional IT all-days
            // share and the professional ERE base, each deducted only when present or positive.
            get
            {
                decimal bcp_dias_alta = this.BaseFogasaNormalizada;

                if (this.CalculoPrestacionesIT != null)
                {
                    bcp_dias_alta = bcp_dias_alta - this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                //Ahora quitamos la base de las horas ERE si las hubiera
                if (this.BCPDiasEre > 0)
                {
                    bcp_dias_alta -= this.BCPDiasEre;
                }

                return bcp_dias_alta;
            }
        }

        /// <summary>
        /// Obtiene la base de formación profesional
        /// en función del número de días de cotización
        /// </summary>
        public override decimal BaseFormacionProfesionalDiasAlta
        {
            // Vocational training days base, built the same way from its own normalized value with
            // the professional IT and ERE deductions. Example: 1500 - 0 - 250 = 1250 when there is
            // no IT calculation.
            get
            {
                decimal bcp_dias_alta = this.BaseFormacionProfesionalNormalizada;

                if (this.CalculoPrestacionesIT != null)
                {
                    bcp_dias_alta = bcp_dias_alta - this.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                //Ahora quitamos la base de las horas ERE si las hubiera
                if (this.BCPDiasEre > 0)
                {
                    bcp_dias_alta -= this.BCPDiasEre;
                }

                return bcp_dias_alta;
            }
        }

        /// <summary>
        /// The professional total is BCPNormalizada without IT or ERE deductions. The three totals
        /// below return it too, so the company unemployment, vocational training and FOGASA quotas
        /// share one base.
        /// </summary>
        public override decimal BCPTotal
        {
            get
            {
                return this.BCPNormalizada;
            }
        }

        /// <summary>
        /// Returns BCPTotal rather than BaseDesempleoNormalizada, so the company unemployment line
        /// records the professional normalized base.
        /// </summary>
        public override decimal BaseDesempleoTotal
        {
            get
            {
                return BCPTotal;
            }
        }

        /// <summary>
        /// Also BCPTotal. It is the base recorded on the company vocational training line and the
        /// bc passed to GetCuotaFormacionEmpresa.
        /// </summary>
        public override decimal BaseFormacionProfesionalTotal
        {
            get
            {
                return BCPTotal;
            }
        }

        /// <summary>
        /// Also BCPTotal. It is used both as the input and as the recorded base of the company
        /// FOGASA contribution.
        /// </summary>
        public override decimal BaseFogasaTotal
        {
            get
            {
                return BCPTotal;
            }
        }

        /// <summary>
        /// Constructor de cálculo de nómina para contratos de formación del régimen de taurinos.
        /// </summary>
        /// <param name="porcentajeCotizacion">Bases y porcentajes de cotización vigentes</param>
        /// <param name="repositoryFactory">Factoría de repositorios necesaria para obtener los repositorios del cálculo</param>
        /// <param name="conceptosCalculadosService">Servicio de conceptos calculados</param>
        /// <param name="fechaInicio">La fecha de inicio del periodo de liquidación</param>
        /// <param name="fechaFin">La fecha de fin del periodo de liquidación</param>
        /// <param name="trabajador">El objeto trabajador a parametrizar para su posterior cálculo</param>
        /// <param name="contrato">El contrato que gobierna al trabajador y que determina la forma del cálculo</param>
        /// <param name="ficha">La ficha de trabajador que informa de los datos que determinan el cálculo</param>
        /// <param name="centro">El centro de trabajo del trabajador</param>
        protected internal CalculoNominaRegimenTaurinosContratoFormacion(CommonCotizacion porcentajeCotizacion,
                                    IRepositoryFactory repositoryFactory,
                                    IConceptosCalculadosService conceptosCalculadosService,
                                    DateTime fechaInicio,
                                    DateTime fechaFin,
                                    Trabajador trabajador,
                                    Contrato contrato,
                                    Ficha ficha,
                                    Centro centro)
            : base(porcentajeCotizacion,
                   repositoryFactory,
                   conceptosCalculadosService,
                   fechaInicio, fechaFin,
                   trabajador,
                   contrato, ficha, centro)
        {
            // Stores the tables before reading the card. ficha is dereferenced without a null
            // check, so a null card throws NullReferenceException here.
            BasesCotizacion = porcentajeCotizacion;
            // IndicadoresCalculo is assigned only when the card has parameters; otherwise it keeps
            // its default null.
            if (ficha.DatosParametros != null)
            {
                IndicadoresCalculo = ficha.DatosParametros.IndicadoresCalculo;
            }
        }

        public override bool AplicaCotizacionDesempleo()
        {
            // True only when bases apply, flags exist and CotizaDesempleo is set. The null test
            // runs before the property read, so a card without parameters returns false instead of
            // throwing.
            return AplicaBasesCotizacion() && IndicadoresCalculo != null && this.IndicadoresCalculo.CotizaDesempleo;
        }

        /// <summary>
        /// Método abstracto para que cada regimen aplique las cuotas correspondientes al trabajador y empresa
        /// </summary>
        protected override void OnAplicarPorcentajesDeCotizacion()
        {
            // Nothing is recorded when AplicaBasesCotizacion is false, and that includes the
            // overtime contributions at the end. The steps run in a fixed order: common
            // contingencies, the accident and illness pair, the unemployment/training/FOGASA
            // block, then overtime. The practice reduction depends on the common lines already
            // being in Nomina when it runs.
            if (AplicaBasesCotizacion())
            {
                // Every quota helper reads CotizacionFormacion, so a missing table stops the
                // calculation here with a translated message rather than with a
                // NullReferenceException later.
                if (CotizacionFormacion == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                }


                // Common block: company and worker common quotas, MEI for both sides, the three
                // solidarity tranches and the practice reduction. All of these lines are recorded
                // as PorcentajeBCC.
                if (AplicaContingenciasComunes())
                {
                    //cuota de bcc de la empresa
                    decimal cuota_cc_empresa = GetCuotaCCEmpresa(BCCTotal);
                    // A zero quota adds no line. The company quota uses BCCTotal both as its input
                    // and as the recorded base.
                    if (cuota_cc_empresa > 0)
                    {
                        // The concept descriptor is fetched only when the line will be added. Its
                        // Codigo as text and its Descripcion label the new line.
                        ConceptoSalarial concepto_bcc = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresa);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_bcc.Codigo.ToString(), concepto_bcc.Descripcion,
                            cuota_cc_empresa, BCCTotal, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    //cuota de bcc del trabajador
                    decimal cuota_cc_trabajador = GetCuotaCCTrabajador(this.BCCTrabajador);
                    // The worker deduction uses BCCTrabajador rather than BCCTotal. It is skipped
                    // when AplicaMaternidadPaternidadRiesgoEmbarazoEre or
                    // AplicaITRegimenEmpleadosHogar holds, so in those periods only the company
                    // common line appears.
                    if (cuota_cc_trabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !AplicaITRegimenEmpleadosHogar())
                    {
                        ConceptoSalarial concepto_cotizacion_bcc_trabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajador);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(
                            concepto_cotizacion_bcc_trabajador.Codigo.ToString(),
                            concepto_cotizacion_bcc_trabajador.Descripcion,
                            cuota_cc_trabajador, this.BCCTrabajador, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    //MEI bcc de la empresa
                    decimal cuota_mei_empresa = GetCuotaMEIEmpresa();
                    // MEI quotas take no base argument. The configured value is recorded against
                    // BCCTotal on the company side.
                    if (cuota_mei_empresa > 0)
                    {
                        ConceptoSalarial concepto_mei = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaMEI);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_mei.Codigo.ToString(),
                            concepto_mei.Descripcion,
                            cuota_mei_empresa, BCCTotal, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    //MEI del trabajador
                    decimal cuota_mei_trabajador = GetCuotaMEITrabajador();
                    // Same two suppressions as the worker common deduction. The MEI deduction is
                    // recorded against BCCTrabajador.
                    if (cuota_mei_trabajador > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                    {
                        ConceptoSalarial concepto_trabajador_mei = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorMEI);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(
                            concepto_trabajador_mei.Codigo.ToString(),
                            concepto_trabajador_mei.Descripcion,
                            cuota_mei_trabajador, this.BCCTrabajador, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // Each tranche with a positive excess adds a worker deduction and a company
                    // contribution. The amounts passed are the BasesCotizacion solidarity values
                    // for that tranche, and the recorded base is the excess itself. The tranches
                    // are tested independently, so an excess only in tranche 3 still adds its two
                    // lines.
                    if (this.ExcesoBCCTramo1 > 0)
                    {
                        //Cotización adic solid PGE trab ExcesoBCCTramo1
                        ConceptoSalarial concepto_cotizacion_trab_tramo1 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST1);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_cotizacion_trab_tramo1.Codigo.ToString(),
                            concepto_cotizacion_trab_tramo1.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1,
                            this.ExcesoBCCTramo1, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                        //Cotización adic solid PGE empr ExcesoBCCTramo1
                        ConceptoSalarial concepto_cotizacion_empr_tramo1 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST1);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_cotizacion_empr_tramo1.Codigo.ToString(),
                            concepto_cotizacion_empr_tramo1.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1,
                            this.ExcesoBCCTramo1, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    if (this.ExcesoBCCTramo2 > 0)
                    {
                        //Cotización adic solid PGE trab ExcesoBCCTramo2
                        ConceptoSalarial concepto_cotizacion_trab_tramo2 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST2);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_cotizacion_trab_tramo2.Codigo.ToString(),
                            concepto_cotizacion_trab_tramo2.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2,
                            this.ExcesoBCCTramo2, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                        //Cotización adic solid PGE empr ExcesoBCCTramo2
                        ConceptoSalarial concepto_cotizacion_empr_tramo2 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST2);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_cotizacion_empr_tramo2.Codigo.ToString(),
                            concepto_cotizacion_empr_tramo2.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2,
                            this.ExcesoBCCTramo2, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    if (this.ExcesoBCCTramo3 > 0)
                    {
                        //Cotización adic solid PGE trab ExcesoBCCTramo3
                        ConceptoSalarial concepto_cotizacion_trab_tramo3 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST3);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_cotizacion_trab_tramo3.Codigo.ToString(),
                            concepto_cotizacion_trab_tramo3.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3,
                            this.ExcesoBCCTramo3, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                        //Cotización adic solid PGE empr ExcesoBCCTramo3
                        ConceptoSalarial concepto_cotizacion_empr_tramo3 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST3);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_cotizacion_empr_tramo3.Codigo.ToString(),
                            concepto_cotizacion_empr_tramo3.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3,
                            this.ExcesoBCCTramo3, false, TipoConceptoEnum.PorcentajeBCC, Nomina);
                    }

                    // Must run after the common lines were added, because it looks them up in
                    // Nomina.Conceptos by the enum's numeric value as text. When a common quota
                    // was zero, no line exists and FirstOrDefault passes null for that argument.
                    if (AplicaTrabajadorPracticas())
                    {
                        // Reducción por trabajador en prácticas
                        this.AnyadirBonificacionReduccionPracticas(Nomina, 
                            this.Nomina.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresa).ToString()).FirstOrDefault(), 
                            this.Nomina.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajador).ToString()).FirstOrDefault());
                    }
                }

                // Runs only when AplicaCentroCotizacionMutuaAccidenteTrabajo holds. Both concept
                // descriptors are fetched up front, both quotas are computed on BCPTotal, and each
                // line is added only when its quota is positive.
                if (AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {
                    ConceptoSalarial concepto_it = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresa);
                    ConceptoSalarial concepto_ims = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresa);

                    // ACCIDENTE DE TRABAJO
                    decimal cuota_it_empresa = GetCuotaITEmpresa(this.BCPTotal);
                    if (cuota_it_empresa > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_it.Codigo.ToString(), concepto_it.Descripcion,
                             cuota_it_empresa, BCPTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                    }
                    
                    // ENFERMEDAD PROFESIONAL
                    decimal cuota_ims_empresa = GetCuotaIMSEmpresa(this.BCPTotal);
                    if (cuota_ims_empresa > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_ims.Codigo.ToString(), concepto_ims.Descripcion,
                            cuota_ims_empresa, BCPTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                    }
                }

                // Unemployment, vocational training and FOGASA are gated together by
                // AplicaContingenciasProfesionales and then each by its own flag. The concept
                // variables start null and are filled only inside their own branch.
                if (AplicaContingenciasProfesionales())
                {
                    ConceptoSalarial concepto_desempleo = null;
                    ConceptoSalarial concepto_desempleo_empresa = null;
                    ConceptoSalarial concepto_formacion_trabajador = null;
                    ConceptoSalarial concepto_formacion_empresa = null;
                    ConceptoSalarial concepto_fogasa_empresa = null;
                    ConceptoSalarial concepto_fogasa_trab = null;

                    // Fails with the same message as a missing table when the card has no flags,
                    // so the rest of this block never runs with a null IndicadoresCalculo.
                    if (IndicadoresCalculo == null)
                    {
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                    }

                    //Desempleo
                    if (AplicaCotizacionDesempleo())
                    {
                        concepto_desempleo = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajador);
                        concepto_desempleo_empresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresa);

                        //Cálculo de la cotización por desempleo del trabajador.
                        decimal cuota_desempleo = GetCuotaDesempleoTrabajador(BaseDesempleo);
                        // The worker quota is computed on BaseDesempleo, while the company quota
                        // below uses BaseDesempleoTotal. Each line records the base its quota came
                        // from, and the worker line has the usual maternity/ERE and household-IT
                        // suppressions.
                        if (cuota_desempleo > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                        {
                            CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_desempleo.Codigo.ToString(),
                                concepto_desempleo.Descripcion, cuota_desempleo, BaseDesempleo, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }

                        //Cálculo de la cotización por desempleo de la empresa.
                        decimal cuota_desempleo_empresa = GetCuotaDesempleoEmpresa(this.BaseDesempleoTotal);
                        if (cuota_desempleo_empresa > 0)
                        {
                            CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_desempleo_empresa.Codigo.ToString(), 
                                concepto_desempleo_empresa.Descripcion, cuota_desempleo_empresa, BaseDesempleoTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }
                    }

                    // Vocational training mirrors unemployment: the worker side uses
                    // BaseFormacionProfesional with the same suppressions, and the company side
                    // uses BaseFormacionProfesionalTotal.
                    if (AplicaCotizacionFormacionProfesional())
                    {
                        //Formación profesional
                        concepto_formacion_trabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador);
                        concepto_formacion_empresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa);

                        //Cálculo de la cotización por Formacion Profesional del trabajador.
                        decimal cuota_formacion = GetCuotaFormacionTrabajador(BaseFormacionProfesional);
                        if (cuota_formacion > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                        {
                            CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_formacion_trabajador.Codigo.ToString(),
                                concepto_formacion_trabajador.Descripcion, cuota_formacion, BaseFormacionProfesional, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }

                        //Cálculo de la cotización por Formación Profesional de la empresa.
                        decimal cuota_formacion_empresa = GetCuotaFormacionEmpresa(this.BaseFormacionProfesionalTotal);
                        if (cuota_formacion_empresa > 0)
                        {
                            CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_formacion_empresa.Codigo.ToString(), 
                                concepto_formacion_empresa.Descripcion, cuota_formacion_empresa, BaseFormacionProfesionalTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }
                    }

                    // FOGASA records the company line before the worker line, the reverse of the
                    // two blocks above. The worker quota, held in bcc, uses BaseFogasa and keeps
                    // the usual suppressions.
                    if (AplicaCotizacionFondoGarantiaSocial())
                    {
                        //FOGASA
                        concepto_fogasa_trab = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFogasaTrabajador);
                        concepto_fogasa_empresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresa);

                        //Cálculo de la cotización por fondo de garantía de la empresa.
                        decimal aux = GetCuotaFogasaEmpresa(BaseFogasaTotal);
                        if (aux > 0)
                        {
                            CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_fogasa_empresa.Codigo.ToString(),
                                concepto_fogasa_empresa.Descripcion, aux, BaseFogasaTotal, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }

                        //Cálculo de la cotización por fondo de garantía del trabajador.
                        decimal bcc = GetCuotaFogasaTrabajador(BaseFogasa);
                        if (bcc > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                        {
                            CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_fogasa_trab.Codigo.ToString(),
                                concepto_fogasa_trab.Descripcion, bcc, BaseFogasa, false, TipoConceptoEnum.PorcentajeBCP, Nomina);
                        }
                    }
                }

                // Called with both arguments true after every contingency block, inside the
                // AplicaBasesCotizacion branch. They therefore run even when each contingency gate
                // above was false.
                this.AnyadirAportacionAdicionalHorasExtraNormales(true, true);
                this.AnyadirAportacionAdicionalHorasExtraEstructurales(true, true);
            }
        }

        /// <summary>
        /// Applies the same contributions to a settlement for unused holidays. It uses the caller's
        /// common and professional bases instead of the period bases and appends to finiquito
        /// instead of Nomina. Every line also needs a positive base, so a zero holiday base adds
        /// nothing even when a helper returns a fixed positive amount. The order is accident and
        /// illness, common, FOGASA, training, then unemployment. There is no
        /// AplicaContingenciasProfesionales gate, and no IndicadoresCalculo check beyond the one
        /// inside AplicaCotizacionDesempleo.
        /// </summary>
        protected override void OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas(Sueldo finiquito,
            decimal baseVacacionesCC, decimal baseVacacionesCP)
        {
            if (AplicaBasesCotizacion())
            {
                if (CotizacionFormacion == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                }

                // Both accident lines use baseVacacionesCP as input and recorded base, and the
                // holiday-specific concept codes. A zero or negative base skips them.
                if (AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {
                    ConceptoSalarial concepto_it = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas);
                    ConceptoSalarial concepto_ims = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas);
                    
                    // ACCIDENTE DE TRABAJO EMPRESA
                    decimal cuota_it = GetCuotaITEmpresa(baseVacacionesCP);
                    if (cuota_it > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_it.Codigo.ToString(), concepto_it.Descripcion,
                             cuota_it, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                    
                    // ENFERMEDAD PROFESIONAL EMPRESA
                    decimal cuota_ims = GetCuotaIMSEmpresa(baseVacacionesCP);
                    if (cuota_ims > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_ims.Codigo.ToString(), concepto_ims.Descripcion,
                             cuota_ims, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    
                }

                // Common holiday lines use baseVacacionesCC. Unlike the monthly run, the worker
                // common and MEI deductions here are not suppressed for maternity/ERE or household
                // IT; only the quota and the base must be positive.
                if (AplicaContingenciasComunes())
                {
                    //cuota de bcc de la empresa
                    decimal cuota_cc_empresa = GetCuotaCCEmpresa(baseVacacionesCC);
                    if (cuota_cc_empresa > 0 && baseVacacionesCC > 0)
                    {
                        ConceptoSalarial concepto_bcc = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_bcc.Codigo.ToString(), concepto_bcc.Descripcion,
                            cuota_cc_empresa, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    //cuota de bcc del trabajador
                    decimal cuota_cc_trabajador = GetCuotaCCTrabajador(baseVacacionesCC );
                    if (cuota_cc_trabajador > 0 && baseVacacionesCC > 0)
                    {
                        ConceptoSalarial concepto_cotizacion_bcc_trabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(
                            concepto_cotizacion_bcc_trabajador.Codigo.ToString(),
                            concepto_cotizacion_bcc_trabajador.Descripcion,
                            cuota_cc_trabajador, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    //MEI bcc de la empresa
                    decimal cuota_mei_empresa = GetCuotaMEIEmpresa();
                    // MEI quotas do not depend on the base, so the baseVacacionesCC test is what
                    // stops them on a settlement with no common base.
                    if (cuota_mei_empresa > 0 && baseVacacionesCC > 0)
                    {
                        ConceptoSalarial concepto_mei = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_mei.Codigo.ToString(),
                            concepto_mei.Descripcion,
                            cuota_mei_empresa, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    //MEI del trabajador
                    decimal cuota_mei_trabajador = GetCuotaMEITrabajador();
                    if (cuota_mei_trabajador > 0 && baseVacacionesCC > 0)
                    {
                        ConceptoSalarial concepto_trabajador_mei = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(
                            concepto_trabajador_mei.Codigo.ToString(),
                            concepto_trabajador_mei.Descripcion,
                            cuota_mei_trabajador, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // These checks and amounts use the holiday excess per band, and the lines are
                    // added to the settlement.
                    if (this.ExcesoBCCVacacionesTramo1 > 0)
                    {
                        //Cotización adic solid PGE trab ExcesoBCCTramo1
                        ConceptoSalarial concepto_cotizacion_trab_tramo1 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST1);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_cotizacion_trab_tramo1.Codigo.ToString(),
                            concepto_cotizacion_trab_tramo1.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1,
                            this.ExcesoBCCVacacionesTramo1, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                        //Cotización adic solid PGE empr ExcesoBCCTramo1
                        ConceptoSalarial concepto_cotizacion_empr_tramo1 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST1);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_cotizacion_empr_tramo1.Codigo.ToString(),
                            concepto_cotizacion_empr_tramo1.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1,
                            this.ExcesoBCCVacacionesTramo1, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    if (this.ExcesoBCCVacacionesTramo2 > 0)
                    {
                        //Cotización adic solid PGE trab ExcesoBCCTramo2
                        ConceptoSalarial concepto_cotizacion_trab_tramo2 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST2);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_cotizacion_trab_tramo2.Codigo.ToString(),
                            concepto_cotizacion_trab_tramo2.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2,
                            this.ExcesoBCCVacacionesTramo2, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                        //Cotización adic solid PGE empr ExcesoBCCTramo2
                        ConceptoSalarial concepto_cotizacion_empr_tramo2 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST2);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_cotizacion_empr_tramo2.Codigo.ToString(),
                            concepto_cotizacion_empr_tramo2.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2,
                            this.ExcesoBCCVacacionesTramo2, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    if (this.ExcesoBCCVacacionesTramo3 > 0)
                    {
                        //Cotización adic solid PGE trab ExcesoBCCTramo3
                        ConceptoSalarial concepto_cotizacion_trab_tramo3 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST3);
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_cotizacion_trab_tramo3.Codigo.ToString(),
                            concepto_cotizacion_trab_tramo3.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3,
                            this.ExcesoBCCVacacionesTramo3, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                        //Cotización adic solid PGE empr ExcesoBCCTramo3
                        ConceptoSalarial concepto_cotizacion_empr_tramo3 = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST3);
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_cotizacion_empr_tramo3.Codigo.ToString(),
                            concepto_cotizacion_empr_tramo3.Descripcion,
                            this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3,
                            this.ExcesoBCCVacacionesTramo3, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }
                    // The three bonus steps and the practice reduction pass baseVacacionesCC for
                    // both base arguments and look up the holiday common lines just added to
                    // finiquito. They must therefore stay after those lines, and a missing line
                    // reaches the helper as null.
                    if (this.AplicaCotizacionAdicionalSolidaridadPorJubililacion())
                    {
                        // Bonificación por cotización adicional de jubilados
                        this.AnyadirBonificacionAdicionalSolidaridadPorJubilacion(finiquito, baseVacacionesCC, baseVacacionesCC,
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());
                    }
                    if (this.AplicaCotizacionAdicionalPorJubilacionBomberos())
                    {
                        // Bonificación por cotización adicional de jubilación de bomberos
                        this.AnyadirBonificacionCotizacionAdicionalJubilacionBomberos(finiquito, baseVacacionesCC, baseVacacionesCC,
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());
                    }
                    // Any one of the three municipal flags triggers a single call to
                    // AnyadirBonificacionCotizacionFuncionarios.
                    if (this.AplicaFuncionariosIntegradosAyuntamientos() || this.AplicaFuncionariosNuevoIngresoAyuntamientos() || this.AplicaInterinosIntegradosAyuntamientos())
                    {
                        this.AnyadirBonificacionCotizacionFuncionarios(finiquito, baseVacacionesCC, baseVacacionesCC,
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());
                    }

                    // Same lookup as the monthly run, but on finiquito and with the holiday common
                    // concept codes.
                    if (AplicaTrabajadorPracticas())
                    {
                        // Reducción por trabajador en prácticas
                        this.AnyadirBonificacionReduccionPracticas(finiquito,
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas).ToString()).FirstOrDefault(),
                            finiquito.Conceptos.Where(x => x.Codigo == ((int)ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas).ToString()).FirstOrDefault());
                    }
                }

                // Holiday FOGASA records only the company contribution on baseVacacionesCP. No
                // worker FOGASA deduction is produced for the settlement.
                if (AplicaCotizacionFondoGarantiaSocial())
                {
                    //FOGASA
                    ConceptoSalarial concepto_fogasa_empresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas);

                    //Cálculo de la cotización por fondo de garantía de la empresa.
                    decimal aux = GetCuotaFogasaEmpresa(baseVacacionesCP);
                    if (aux > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_fogasa_empresa.Codigo.ToString(),
                            concepto_fogasa_empresa.Descripcion, aux, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                if (AplicaCotizacionFormacionProfesional())
                {
                    //Formación profesional
                    ConceptoSalarial concepto_formacion_trabajador = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas);
                    ConceptoSalarial concepto_formacion_empresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas);

                    //Cálculo de la cotización por Formacion Profesional del trabajador.
                    decimal cuota_formacion = GetCuotaFormacionTrabajador(baseVacacionesCP);
                    // The worker training deduction keeps the maternity/ERE and household-IT
                    // suppression here, unlike the holiday common deductions above.
                    if (cuota_formacion > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_formacion_trabajador.Codigo.ToString(),
                            concepto_formacion_trabajador.Descripcion, cuota_formacion, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    //Cálculo de la cotización por Formación Profesional de la empresa.
                    decimal cuota_formacion_empresa = GetCuotaFormacionEmpresa(baseVacacionesCP);
                    if (cuota_formacion_empresa > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_formacion_empresa.Codigo.ToString(),
                            concepto_formacion_empresa.Descripcion, cuota_formacion_empresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                //Desempleo
                if (AplicaCotizacionDesempleo())
                {
                    ConceptoSalarial concepto_desempleo = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas);
                    ConceptoSalarial concepto_desempleo_empresa = ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas);

                    //Cálculo de la cotización por desempleo del trabajador.
                    if (Contrato == null)
                    {
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CalculoNoDefinidoContrato"));
                    }
                    // The null-contract guard above protects GetCuotaDesempleoEmpresa, which reads
                    // Contrato.PorcentajeDesempleoEmpresa. Because the guard sits inside the
                    // unemployment branch, a null contract fails only when unemployment applies.
                    decimal cuota_desempleo = GetCuotaDesempleoTrabajador(baseVacacionesCP);
                    if (cuota_desempleo > 0 && !AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirConceptoDeduccionSeguridadSocial(concepto_desempleo.Codigo.ToString(),
                            concepto_desempleo.Descripcion, cuota_desempleo, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    //Cálculo de la cotización por desempleo de la empresa.
                    decimal cuota_desempleo_empresa = GetCuotaDesempleoEmpresa(baseVacacionesCP);
                    if (cuota_desempleo_empresa > 0 && baseVacacionesCP > 0)
                    {
                        CrearYAnyadirAportacionSeguridadSocialEmpresa(concepto_desempleo_empresa.Codigo.ToString(),
                            concepto_desempleo_empresa.Descripcion, cuota_desempleo_empresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the table's company common value. In the unpaid-practice case that value is
        /// replaced by the daily amount times DiasCotizados, capped at the monthly limit: daily 2
        /// for 20 days gives 40, cut to 35 if the limit is 35. When AplicaIncrementoCuotaFija holds
        /// and bc exceeds the prorated minimum, the excess times
        /// PorcentajeContingenciasComunesEmpresa / 100 is added: 50 + (1500 - 1200) * 23.6 / 100 =
        /// 120.8. The result goes through Redondear.
        /// </summary>
        private decimal GetCuotaCCEmpresa(decimal bc)
        {
            decimal porcentaje_cc_empresa = CotizacionFormacion.ContingenciasComunesEmpresa;

            //Practicas
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                porcentaje_cc_empresa = CotizacionFormacion.ImporteDiarioContingenciasComunesEmpresa * DiasCotizados;

                if (porcentaje_cc_empresa > CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa)
                {
                    porcentaje_cc_empresa = CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa;
                }
            }

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_cc_empresa = porcentaje_cc_empresa +
                                            (((bc - ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeContingenciasComunesEmpresa) / 100.00M);
                }
            }

            return DecimalExtensions.Redondear(porcentaje_cc_empresa);
        }

        /// <summary>
        /// Unpaid practice returns zero before anything else. For practice workers, the table value
        /// is reduced by PorcentajeReduccionContingenciasComunes percent: 10 with 25 gives 10 - 2.5
        /// = 7.5. The increment uses PorcentajeContigenciasComunesTrabajador and never combines
        /// with the practice reduction, because AplicaIncrementoCuotaFija is false for practice
        /// workers.
        /// </summary>
        private decimal GetCuotaCCTrabajador(decimal bc)
        {
            //Precticas: si el trabajador cobra cero euros no cotiza
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return decimal.Zero;
            }

            decimal porcentaje_cc_trab = CotizacionFormacion.ContingenciasComunesTrabajador;
            //Practicas el trabajador cotiza por diferencial
            if (AplicaTrabajadorPracticas())
            {
                porcentaje_cc_trab = porcentaje_cc_trab - (porcentaje_cc_trab * this.CotizacionFormacion.PorcentajeReduccionContingenciasComunes / 100);
            }

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_cc_trab += (((bc - ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * PorcentajeContigenciasComunesTrabajador) / 100.00M);
                }
            }
            return DecimalExtensions.Redondear(porcentaje_cc_trab);
        }

        /// <summary>
        /// Accident IT quota built like GetCuotaCCEmpresa: the table value, or the daily amount
        /// capped monthly for unpaid practice, plus the excess over the prorated minimum times
        /// PorcentajeIT. The threshold is ObtenerMinimoMesCalculadoCC; in this class the CP variant
        /// returns the same value.
        /// </summary>
        private decimal GetCuotaITEmpresa(decimal bc)
        {
            decimal porcentaje_it = CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesITEmpresa;

            //Practicas
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                porcentaje_it = CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesITEmpresa * this.DiasCotizados;

                if (porcentaje_it > CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa)
                {
                    porcentaje_it = CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa;
                }
            }

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_it = porcentaje_it +
                                    (((bc - ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * PorcentajeIT) / 100.00M);
                }
            }

            return DecimalExtensions.Redondear(porcentaje_it);
        }

        /// <summary>
        /// Illness IMS quota built the same way: the table value, or the daily IMS amount times
        /// DiasCotizados capped at its monthly limit, plus the excess over the prorated minimum
        /// times PorcentajeIMS / 100, rounded.
        /// </summary>
        private decimal GetCuotaIMSEmpresa(decimal bc)
        {
            decimal porcentaje_ims = CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;

            //Practicas
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                porcentaje_ims = CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa * this.DiasCotizados;

                if (porcentaje_ims > CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa)
                {
                    porcentaje_ims = CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;
                }
            }

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_ims = porcentaje_ims +
                                     (((bc - ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeIMS) / 100.00M);
                }
            }
            return DecimalExtensions.Redondear(porcentaje_ims);
        }

        /// <summary>
        /// Zero for unpaid practice. Otherwise it is the table's worker unemployment value plus,
        /// when the increment applies, the excess over the prorated minimum times
        /// PorcentajeDesempleoTrabajador / 100: 300 excess at 1.55 adds 4.65.
        /// </summary>
        private decimal GetCuotaDesempleoTrabajador(decimal bc)
        {
            //Precticas: si el trabajador cobra cero euros no cotiza
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return decimal.Zero;
            }

            decimal porcentaje_desempleo_trab = CotizacionFormacion.DesempleoTrabajador;

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_desempleo_trab += (((bc - this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeDesempleoTrabajador) / 100.00M);
                }
            }

            return DecimalExtensions.Redondear(porcentaje_desempleo_trab);
        }

        /// <summary>
        /// The increment rate comes from the contract's PorcentajeDesempleoEmpresa for the current
        /// tables and card, passed through AplicarPorcentajeDesempleoEmpresa. It is read before the
        /// increment test, so a null Contrato throws even when no increment applies. The starting
        /// value is still the table's DesempleoEmpresa.
        /// </summary>
        private decimal GetCuotaDesempleoEmpresa(decimal bc)
        {
            //Precticas: si el trabajador cobra cero euros no cotiza
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return decimal.Zero;
            }

            decimal porcentaje_desempleo_empresa = CotizacionFormacion.DesempleoEmpresa;
            decimal porcentajeDesempleoCalculo = this.Contrato.PorcentajeDesempleoEmpresa(this.PorcentajesCotizacion, this.Ficha);
            porcentajeDesempleoCalculo = AplicarPorcentajeDesempleoEmpresa(porcentajeDesempleoCalculo);

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_desempleo_empresa = porcentaje_desempleo_empresa +
                                                   (((bc - ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * porcentajeDesempleoCalculo) / 100.00M);
                }
            }

            return DecimalExtensions.Redondear(porcentaje_desempleo_empresa);
        }

        /// <summary>
        /// Zero for unpaid practice. Otherwise it is the table's worker training value plus the
        /// base excess times PorcentajeFormacionTrabajador / 100 when the increment applies, then
        /// rounded.
        /// </summary>
        private decimal GetCuotaFormacionTrabajador(decimal bc)
        {
            //Precticas: si el trabajador cobra cero euros no cotiza
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return decimal.Zero;
            }

            decimal porcentaje_formacion_trab = CotizacionFormacion.FormacionProfesionalTrabajador;

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_formacion_trab = porcentaje_formacion_trab +
                                                (((bc - ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajeFormacionTrabajador) / 100.00M);
                }
            }

            return DecimalExtensions.Redondear(porcentaje_formacion_trab);
        }

        /// <summary>
        /// The increment rate here is read from PorcentajesCotizacion.FormacionProfesionalEmpresa,
        /// not from a CotizacionFormacion field. With 0.6 and an excess of 300, it adds 1.8 to the
        /// table value.
        /// </summary>
        private decimal GetCuotaFormacionEmpresa(decimal bc)
        {
            //Precticas: si el trabajador cobra cero euros no cotiza
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return decimal.Zero;
            }

            decimal porcentaje_formacion_empresa = CotizacionFormacion.FormacionProfesionalEmpresa;

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_formacion_empresa = porcentaje_formacion_empresa +
                                                   (((bc - ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * this.PorcentajesCotizacion.FormacionProfesionalEmpresa) / 100.00M);
                }
            }

            return DecimalExtensions.Redondear(porcentaje_formacion_empresa);
        }

        /// <summary>
        /// Zero for unpaid practice. The increment rate is
        /// PorcentajesCotizacion.FondoGarantiaSalarialEmpresa: with 0.2 and an excess of 300, it
        /// adds 0.6.
        /// </summary>
        private decimal GetCuotaFogasaEmpresa(decimal bc)
        {
            //Precticas: si el trabajador cobra cero euros no cotiza
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return decimal.Zero;
            }

            decimal porcentaje_fogasa_empresa = CotizacionFormacion.FondoGarantiaSalarialEmpresa;

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_fogasa_empresa = porcentaje_fogasa_empresa +
                                                 (((bc - ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * PorcentajesCotizacion.FondoGarantiaSalarialEmpresa) / 100.00M);
                }
            }

            return DecimalExtensions.Redondear(porcentaje_fogasa_empresa);
        }

        /// <summary>
        /// Worker FOGASA quota built like the company one, with the increment rate taken from
        /// PorcentajesCotizacion.FondoGarantiaSalarialTrabajador.
        /// </summary>
        private decimal GetCuotaFogasaTrabajador(decimal bc)
        {
            //Precticas: si el trabajador cobra cero euros no cotiza
            if (AplicaTrabajadorPracticasNoRemuneradas())
            {
                return decimal.Zero;
            }

            decimal porcentaje_fogasa_trabajador = CotizacionFormacion.FondoGarantiaSalarialTrabajador;

            if (this.AplicaIncrementoCuotaFija)
            {
                //Si el salario entra dentro del tramo, se base se incrementa para el cálculo del importe a pagar. 
                if (bc > this.ObtenerMinimoMesCalculadoCC(this.DiasCotizados))
                {
                    porcentaje_fogasa_trabajador = porcentaje_fogasa_trabajador +
                                                   (((bc - ObtenerMinimoMesCalculadoCC(this.DiasCotizados)) * PorcentajesCotizacion.FondoGarantiaSalarialTrabajador) / 100.00M);
                }
            }

            return DecimalExtensions.Redondear(porcentaje_fogasa_trabajador);
        }

        /// <summary>
        /// Zero unless AplicaMEI holds; then it is the table's worker MEI value, rounded. No base
        /// enters the calculation, so the amount does not vary with salary.
        /// </summary>
        private decimal GetCuotaMEITrabajador()
        {
            decimal porcentaje_mei_trab = 0;
            if (this.AplicaMEI)
            {
                porcentaje_mei_trab = CotizacionFormacion.EquidadIntergeneracionalMEITrabajador;
            }

            return DecimalExtensions.Redondear(porcentaje_mei_trab);
        }

        /// <summary>
        /// Company counterpart of GetCuotaMEITrabajador, also independent of any base and zero when
        /// AplicaMEI is false.
        /// </summary>
        private decimal GetCuotaMEIEmpresa()
        {
            decimal porcentaje_mei_empresa = 0;
            if (this.AplicaMEI)
            {
                porcentaje_mei_empresa = CotizacionFormacion.EquidadIntergeneracionalMEIEmpresa;
            }

            return DecimalExtensions.Redondear(porcentaje_mei_empresa);
        }

        /// <summary>
        /// Decides whether the quota helpers add the base-excess increment. Practice workers never
        /// get it. Otherwise the worker must be in alternating training for this card, and the
        /// period must start on or after the earlier cutoff in a non-IRPF simulation, or on or
        /// after the later cutoff in any run.
        /// </summary>
        private bool AplicaIncrementoCuotaFija
        {
            get
            {
                //Si es trabajador en prácticas, no aplica. 
                //En contrato en prácticas el propio contrato indica cómo aplicar las bases y el cálculo. 
                if (this.AplicaTrabajadorPracticas())
                {
                    return false;
                }

                // Example: a period starting between the two cutoffs gets the increment only in a
                // simulation that is not an IRPF simulation; the same period in a real payroll
                // does not.
                return Trabajador.EsFormacionEnAlternancia(Ficha) &&
                    ((FechaInicio >= new DateTime(2023, 1, 1) && this.SimulacionCalculo && !this.SimulacionIRPF) || FechaInicio >= new DateTime(2024, 5, 1));
            }
        }

        protected override void AnyadirBonificacionesAdicionales()
        {
            // Base bonuses are added first. Then the training-hours, distance-training and
            // tutoring calculators are each computed and appended to Nomina, in that order.
            base.AnyadirBonificacionesAdicionales();
            //Añadimos la bonificación por formación
            var bonificacion_formacion =
                BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacion();
            this.CalcularYAnyadirBonificacionASueldo(bonificacion_formacion, Nomina);

            var bonificacion_formacion_distancia =
                BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacionDistancia();
            this.CalcularYAnyadirBonificacionASueldo(bonificacion_formacion_distancia, Nomina);

            var bonificacion_tutoria_formacion =
               BonificacionesCalculatorFactory.ObtenerCalculadorHorasTutoria();
            this.CalcularYAnyadirBonificacionASueldo(bonificacion_tutoria_formacion, Nomina);
        }

        /// <summary>
        /// Prorates the tarifa's lowest monthly minimum by days on a 30-day month and rounds it:
        /// 1200 / 30 * 20 = 800. Every quota helper compares its base with this value.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            //Mínimo/DiasBases*DiasCotizaciónAlta
            return DecimalExtensions.Redondear(this.Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases * diasCotizadosAlta);
        }

        /// <summary>
        /// Returns exactly the same prorated minimum as the CC variant.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            //Mínimo/DiasBases*DiasCotizaciónAlta
            return DecimalExtensions.Redondear(this.Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases * diasCotizadosAlta);
        }

        /// <summary>
        /// Uses the same formula as the two minimum methods, so this maximum equals the prorated
        /// minimum.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            //Mínimo/DiasBases*DiasCotizaciónAlta
            return DecimalExtensions.Redondear(this.Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases * diasCotizadosAlta);
        }

        /// <summary>
        /// Also identical to the prorated minimum; all four bound methods share one result for a
        /// given day count.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            //Mínimo/DiasBases*DiasCotizaciónAlta
            return DecimalExtensions.Redondear(this.Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases * diasCotizadosAlta);
        }

        /// <summary>
        /// The daily base is the monthly minimum divided by 30, not rounded, and the variation
        /// passed in is ignored: 1200 / 30 = 40.
        /// </summary>
        internal override decimal BRDCC(VariacionPeriodoIT variacion)
        {
            return this.Tarifa.ObtenerMinimoMensualDeMinimos() / DiasMesBases;
        }

        /// <summary>
        /// Delegates to BRDCC, so the common and professional daily bases are always equal here.
        /// </summary>
        internal override decimal BRDCP(VariacionPeriodoIT variacion)
        {
            return BRDCC(variacion);
        }

        public override decimal ObtenerDiasDevengados(decimal dias_Activos)
        {
            // For unpaid practice, accrued days come from the real-workday variation rather than
            // the calendar. The value is the helper's count minus DiasBajaDevengados, floored at
            // zero. A count of 31 becomes DiasMesBases when the contract data has a Tarifa. Centro
            // and Ficha must be set and the variation must have a positive TotalDias, otherwise
            // the method throws.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (Centro == null)
                {
                    throw new NullReferenceException("Centro");
                }

                if (Ficha == null)
                {
                    throw new NullReferenceException("Ficha");
                }

                decimal diasDevengadosPracticas = decimal.Zero;
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                // An empty day-of-week list is passed here, as in ObtenerDiasTrabajados. The
                // weekday variants pass Saturday and Sunday, or Sunday only.
                diasDevengadosPracticas = DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(FechaInicio, FechaFin,
                    VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek>()) - this.DiasBajaDevengados;

                // Example: 12 counted days with 15 sick-leave days gives -3, which is returned as
                // 0.
                if (diasDevengadosPracticas < 0)
                {
                    return 0M;
                }
                // Redondeo al mes completo
                if (diasDevengadosPracticas == 31M && Ficha != null && Ficha.DatosContrato != null)
                {
                    if (Ficha.DatosContrato.Tarifa.HasValue)
                    {
                        diasDevengadosPracticas = DiasMesBases;
                    }
                }
                return diasDevengadosPracticas;
            }

            return base.ObtenerDiasDevengados(dias_Activos);
        }

        public override int ObtenerNumeroDiasDevengadosLunesAViernes(DateTime fechaInicio, DateTime fechaFin)
        {
            // Unpaid practice counts from the real-workday variation with Saturday and Sunday in
            // the day list; other cases use the base count. Ficha is dereferenced here without a
            // null check.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin, this.VariacionDiasJornadasRealesPracticas.Dias, this.Ficha.DatosContrato, new List<DayOfWeek>() { DayOfWeek.Saturday, DayOfWeek.Sunday });
            }

            return base.ObtenerNumeroDiasDevengadosLunesAViernes(fechaInicio, fechaFin);
        }

        public override int ObtenerNumeroDiasDevengadosLunesASabado(DateTime fechaInicio, DateTime fechaFin)
        {
            // Same as the Monday-to-Friday variant, but only Sunday is in the day list.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin, this.VariacionDiasJornadasRealesPracticas.Dias, this.Ficha.DatosContrato, new List<DayOfWeek>() {  DayOfWeek.Sunday } );
            }

            return base.ObtenerNumeroDiasDevengadosLunesASabado(fechaInicio, fechaFin);
        }

        protected override decimal ObtenerDiasTrabajados()
        {
            // Worked days for unpaid practice use the same helper and empty day list as
            // ObtenerDiasDevengados, but without the sick-leave subtraction or the rounding of 31
            // to 30.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(FechaInicio, FechaFin, this.VariacionDiasJornadasRealesPracticas.Dias, this.Ficha.DatosContrato, new List<DayOfWeek>());
            }

            return base.ObtenerDiasTrabajados();
        }
    }
}
