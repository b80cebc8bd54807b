/*
 * Computes the Social Security contributions, accrued days and base limits of a training-contract
 * payslip, specialising the CalculoNominaRegimenMar calculation. Each quota starts from a fixed
 * amount in the CotizacionFormacion configuration held by BasesCotizacion. When
 * AplicaIncrementoCuotaFija holds, it adds a percentage of the base above the minimum pro-rated by
 * ObtenerMinimoMesCalculadoCC, while unpaid trainees get capped daily amounts for some employer
 * shares and zero for the rest. OnAplicarPorcentajesDeCotizacion turns the quotas into employer
 * contribution and worker deduction concepts on Nomina, and
 * OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas does the same on a settlement payslip
 * from holiday bases given by the caller. The calculation indicators captured in the constructor
 * decide unemployment, and the day-count overrides replace calendar counting with the real
 * practice-day variation for unpaid trainees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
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
    public class CalculoNominaRegimenMarContratoFormacion : CalculoNominaRegimenMar
    {
        /// <summary>
        /// Holds the same contribution object that the constructor also hands to the base class.
        /// CotizacionFormacion reads its fixed fees through it, and the solidarity bands in both
        /// contribution methods take their amounts from it. It is assigned in the constructor but
        /// is publicly settable, so replacing it later changes the quotas computed afterwards.
        /// </summary>
        public CotizacionRegimenMar BasesCotizacion { get; set; }

        /// <summary>
        /// Overrides the base property so it reads through BasesCotizacion on each access and
        /// follows any later reassignment of that property. Both contribution methods check it for
        /// null before any quota getter dereferences it.
        /// </summary>
        public override CotizacionFormacion CotizacionFormacion
        {
            get
            {
                return BasesCotizacion.CotizacionFormacion;
            }
        }

        /// <summary>
        /// Private and set at most once, in the constructor, from ficha.DatosParametros. It is read
        /// by AplicaCotizacionDesempleo and by the professional-contingencies check in
        /// OnAplicarPorcentajesDeCotizacion.
        /// </summary>
        IndicadoresCalculo IndicadoresCalculo { get; set; }

        public override decimal DiasMesBases
        {
            get
            {
                // Fixed 30-day month. It is the divisor when pro-rating the tariff minimum and the
                // daily regulatory base, and the value a 31-day unpaid-trainee count is reduced to
                // in ObtenerDiasDevengados.
                return 30;
            }
        }

        /// <summary>
        /// Totals are the normalized bases, with no deduction for sick leave or collective-layoff
        /// days. The "DiasAlta" variants below apply those deductions.
        /// </summary>
        public override decimal BCCTotal => BCCNormalizada;

        /// <summary>
        /// Professional-contingencies base for the days actually on the register is the normalised
        /// base less the sick-leave amount and the collective-layoff amount. For example, 1000
        /// normalised, 200 of sick leave and 100 of layoff days give 700.
        /// </summary>
        public override decimal BCPDiasAlta
        {
            get
            {
                var bcp = BCPNormalizada;
                // With no sick-leave calculation attached, nothing is subtracted for sick leave.
                if (CalculoPrestacionesIT != null)
                {
                    bcp -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                // The layoff amount is subtracted only when positive. Zero or negative values
                // leave the base unchanged.
                if (BCPDiasEre > 0)
                {
                    bcp -= BCPDiasEre;
                }
                return bcp;
            }
        }

        /// <summary>
        /// Same steps as BCPDiasAlta, but on the common-contingencies figures: sick leave and
        /// layoff days are taken from BCCNormalizada using their BCC amounts.
        /// </summary>
        public override decimal BCCDiasAlta
        {
            get
            {
                var bcc = BCCNormalizada;
                if (CalculoPrestacionesIT != null)
                {
                    bcc -= CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                }
                if (BCCDiasEre > 0)
                {
                    bcc -= BCCDiasEre;
                }
                return bcc;
            }
        }

        public override decimal BaseDesempleoDiasAlta
        {
            get
            {
                // The unemployment base deducts the professional-contingencies (BCP) amounts for
                // sick leave and collective-layoff days, not its own.
                var bd = BaseDesempleoNormalizada;
                if (CalculoPrestacionesIT != null)
                {
                    bd -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                if (BCPDiasEre > 0)
                {
                    bd -= BCPDiasEre;
                }
                return bd;
            }
        }

        public override decimal BaseFogasaDiasAlta
        {
            get
            {
                // The wage guarantee fund base also deducts the BCP amounts for sick leave and
                // collective-layoff days.
                var bf = BaseFogasaNormalizada;
                if (CalculoPrestacionesIT != null)
                {
                    bf -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                if (BCPDiasEre > 0)
                {
                    bf -= BCPDiasEre;
                }
                return bf;
            }
        }

        public override decimal BaseFormacionProfesionalDiasAlta
        {
            get
            {
                // The professional training base also deducts the BCP amounts for sick leave and
                // collective-layoff days.
                var bfp = BaseFormacionProfesionalNormalizada;
                if (CalculoPrestacionesIT != null)
                {
                    bfp -= CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;
                }
                if (BCPDiasEre > 0)
                {
                    bfp -= BCPDiasEre;
                }
                return bfp;
            }
        }

        /// <summary>
        /// The professional-contingencies total is the normalised base with no deductions,
        /// mirroring BCCTotal.
        /// </summary>
        public override decimal BCPTotal => BCPNormalizada;

        /// <summary>
        /// The unemployment, training and wage-guarantee totals here all reuse BCPTotal rather than
        /// their own normalised bases, so the employer shares computed on these totals share one
        /// figure.
        /// </summary>
        public override decimal BaseDesempleoTotal => BCPTotal;

        public override decimal BaseFormacionProfesionalTotal => BCPTotal;

        public override decimal BaseFogasaTotal => BCPTotal;

        /// <summary>
        /// Calculation indicators stay null when the record has no parameter data. Unemployment
        /// then does not apply, and professional contingencies throw an exception during
        /// contribution.
        /// </summary>
        protected internal CalculoNominaRegimenMarContratoFormacion(CotizacionRegimenMar porcentajeCotizacion, IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService, DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, Centro centro) : base(porcentajeCotizacion, repositoryFactory, conceptosCalculadosService, fechaInicio, fechaFin, trabajador, contrato, ficha, centro)
        {
            // Kept here as well as in the base class so that CotizacionFormacion and the
            // solidarity amounts can be read from the typed CotizacionRegimenMar.
            this.BasesCotizacion = porcentajeCotizacion;

            if (ficha.DatosParametros != null)
            {
                this.IndicadoresCalculo = ficha.DatosParametros.IndicadoresCalculo;
            }
        }

        public override bool AplicaCotizacionDesempleo()
        {
            // This requires the calculation indicators. Without them no unemployment contribution
            // is made.
            return AplicaBasesCotizacion() && IndicadoresCalculo != null && IndicadoresCalculo.CotizaDesempleo;
        }

        /// <summary>
        /// The monthly flow runs in this order: fixed-fee check; common contingencies with MEI, the
        /// solidarity bands and the practice reduction; work accidents; unemployment, training and
        /// wage guarantee; and finally overtime. Employer concepts are added whenever their quota
        /// is positive. Nothing at all is added when AplicaBasesCotizacion is false.
        /// </summary>
        protected override void OnAplicarPorcentajesDeCotizacion()
        {
            // The fixed-fee configuration for training contracts is required. Every quota getter
            // reads from it.
            if (AplicaBasesCotizacion())
            {
                // Comprobamos la cotización
                if (CotizacionFormacion == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                }

                // Common contingencies gate not only the CC quotas but also MEI, the solidarity
                // bands and the practice reduction, so none of these are added when this check
                // fails.
                if (AplicaContingenciasComunes())
                {
                    //Contingencias comunes empresa
                    decimal ccEmpresa = this.GetCuotaCCEmpresa(BCCTotal);
                    // A concept is created only for a positive quota. Because the quota starts
                    // from a fixed fee, a positive fee yields a concept even when BCCTotal is
                    // zero, unlike the holiday method, which also requires a positive base.
                    if (ccEmpresa > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresa);

                        // The employer share uses BCCTotal both to compute the quota and as the
                        // base recorded on the concept. The worker share below uses BCCTrabajador
                        // for both.
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, ccEmpresa, BCCTotal, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    //Contingencias comunes trabajador
                    decimal ccTrabajador = this.GetCuotaCCTrabajador(BCCTrabajador);
                    // Worker deductions are skipped during maternity, paternity, pregnancy risk or
                    // collective layoff, and during sick leave in the domestic-workers regime. The
                    // employer share is still charged.
                    if (ccTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajador);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, ccTrabajador, BCCTrabajador, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    //MEI Empresa
                    decimal meiEmpresa = this.GetCuotaMEIEmpresa();
                    // MEI is a fixed amount, but the concept still records BCCTotal as its base,
                    // and the worker MEI below records BCCTrabajador.
                    if (meiEmpresa > 0)
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaMEI);

                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, meiEmpresa, BCCTotal, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    //MEI Trabajador
                    decimal meiTrabajador = this.GetCuotaMEITrabajador();
                    // The worker MEI deduction is withheld under the same conditions as the CC
                    // worker deduction.
                    if (meiTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                    {
                        var conceptoSalarial = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorMEI);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarial.Codigo.ToString(), conceptoSalarial.Descripcion, meiTrabajador, BCCTrabajador, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // cotizacion Adicional Solidaridad
                    if (this.ExcesoBCCTramo1 > 0)
                    {
                        // Each band is checked on its own. When its excess is positive, a worker
                        // deduction and an employer contribution are added, with the band value
                        // from BasesCotizacion as the amount and the excess as the base.
                        var conceptoSalarialTrabajadorTramo1 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST1);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialTrabajadorTramo1.Codigo.ToString(), conceptoSalarialTrabajadorTramo1.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1, ExcesoBCCTramo1, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);

                        var conceptoSalarialEmpresaTramo1 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST1);

                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresaTramo1.Codigo.ToString(), conceptoSalarialEmpresaTramo1.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1, ExcesoBCCTramo1, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // Band 2 follows the same pattern with its own excess and amounts. The bands
                    // do not depend on one another, so any combination of them can apply.
                    if (this.ExcesoBCCTramo2 > 0)
                    {
                        var conceptoSalarialTrabajadorTramo2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST2);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialTrabajadorTramo2.Codigo.ToString(), conceptoSalarialTrabajadorTramo2.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2, ExcesoBCCTramo2, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);

                        var conceptoSalarialEmpresaTramo2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST2);

                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresaTramo2.Codigo.ToString(), conceptoSalarialEmpresaTramo2.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2, ExcesoBCCTramo2, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    if (this.ExcesoBCCTramo3 > 0)
                    {
                        var conceptoSalarialTrabajadorTramo3 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorCAST3);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialTrabajadorTramo3.Codigo.ToString(), conceptoSalarialTrabajadorTramo3.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3, ExcesoBCCTramo3, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);

                        var conceptoSalarialEmpresaTramo3 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaCAST3);

                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresaTramo3.Codigo.ToString(), conceptoSalarialEmpresaTramo3.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3, ExcesoBCCTramo3, false, TipoConceptoEnum.PorcentajeBCC, this.Nomina);
                    }

                    // FirstOrDefault gives null when no concept with the code is on the payroll,
                    // and that null is passed to the reduction as it is.
                    if (this.AplicaTrabajadorPracticas())
                    {
                        // The practice-period reduction needs the employer and worker concepts
                        // already added to the payroll, looked up by codes 601 and 400. This call
                        // must therefore come after the common-contingencies concepts are created.
                        AnyadirBonificacionReduccionPracticas(Nomina, Nomina.Conceptos.Where(x => x.Codigo == 601.ToString()).FirstOrDefault(), Nomina.Conceptos.Where(x => x.Codigo == 400.ToString()).FirstOrDefault());
                    }
                }

                //Accidentes de trabajo
                if (AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {
                    // Both concept descriptors are looked up before it is known whether either
                    // quota is positive. IT and IMS are employer-only and computed on BCPTotal.
                    // Their increment is measured against the CC minimum, which has the same value
                    // as ObtenerMinimoMesCalculadoCP in this class.
                    var conceptoSalarialAccidentesTrabIT = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresa);
                    var conceptoSalarialAccidentesTrabIMS = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresa);
                    decimal itEmpresa = this.GetCuotaITEmpresa(BCPTotal);
                    if (itEmpresa > 0)
                    {
                        // The IT concept is recorded with BCPTotal and the
                        // professional-contingencies percentage type, like the IMS concept below.
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialAccidentesTrabIT.Codigo.ToString(), conceptoSalarialAccidentesTrabIT.Descripcion, itEmpresa, BCPTotal, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                    }

                    decimal imsEmpresa = this.GetCuotaIMSEmpresa(BCPTotal);
                    if (imsEmpresa > 0)
                    {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialAccidentesTrabIMS.Codigo.ToString(), conceptoSalarialAccidentesTrabIMS.Descripcion, imsEmpresa, BCPTotal, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                    }
                }

                // Desempleo
                if (this.AplicaContingenciasProfesionales())
                {
                    // Professional contingencies need the calculation indicators, because
                    // unemployment depends on them.
                    if (IndicadoresCalculo == null)
                    {
                        // The indicators are missing when ficha.DatosParametros was null at
                        // construction.
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                    }

                    // IndicadoresCalculo is known to be non-null here, so this depends only on
                    // AplicaBasesCotizacion and the CotizaDesempleo flag.
                    if (this.AplicaCotizacionDesempleo())
                    {
                        var conceptoSalarialDesempleoTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajador);
                        var conceptoSalarialDesempleoEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresa);

                        // The worker share uses the base for the days contributed, while the
                        // employer share uses the total base.
                        decimal desempleoTrabajador = this.GetCuotaDesempleoTrabajador(BaseDesempleo);
                        // The worker unemployment deduction is withheld in the same situations as
                        // the CC worker deduction, while the employer share below is still added.
                        if (desempleoTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                        {
                            this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialDesempleoTrabajador.Codigo.ToString(), conceptoSalarialDesempleoTrabajador.Descripcion, desempleoTrabajador, BaseDesempleo, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }

                        // BaseDesempleoTotal equals BCPTotal in this class.
                        decimal desempleoEmpresa = this.GetCuotaDesempleoEmpresa(BaseDesempleoTotal);
                        if (desempleoEmpresa > 0)
                        {
                            this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialDesempleoEmpresa.Codigo.ToString(), conceptoSalarialDesempleoEmpresa.Descripcion, desempleoEmpresa, BaseDesempleoTotal, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }
                    }

                    // Training follows the unemployment pattern. The worker share uses
                    // BaseFormacionProfesional and is subject to the same withholding conditions.
                    // The employer share uses BaseFormacionProfesionalTotal, which equals
                    // BCPTotal.
                    if (this.AplicaCotizacionFormacionProfesional())
                    {
                        var conceptoSalarialFormacionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajador);
                        var conceptoSalarialFormacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresa);

                        decimal formacionTrabajador = this.GetCuotaFormacionTrabajador(BaseFormacionProfesional);
                        if (formacionTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                        {
                            this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialFormacionTrabajador.Codigo.ToString(), conceptoSalarialFormacionTrabajador.Descripcion, formacionTrabajador, BaseFormacionProfesional, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }

                        decimal formacionEmpresa = this.GetCuotaFormacionEmpresa(BaseFormacionProfesionalTotal);
                        if (formacionEmpresa > 0)
                        {
                            this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialFormacionEmpresa.Codigo.ToString(), conceptoSalarialFormacionEmpresa.Descripcion, formacionEmpresa, BaseFormacionProfesionalTotal, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }
                    }

                    // Wage guarantee adds the employer concept before the worker one, the reverse
                    // of unemployment and training. The employer share uses BaseFogasaTotal, which
                    // equals BCPTotal, and the worker share uses BaseFogasa.
                    if (this.AplicaCotizacionFondoGarantiaSocial())
                    {
                        var conceptoSalarialFogasaTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFogasaTrabajador);
                        var conceptoSalarialFogasaEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresa);

                        decimal aportacionEmpresa = this.GetCuotaFogasaEmpresa(BaseFogasaTotal);
                        if (aportacionEmpresa > 0)
                        {
                            this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialFogasaEmpresa.Codigo.ToString(), conceptoSalarialFogasaEmpresa.Descripcion, aportacionEmpresa, BaseFogasaTotal, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }

                        decimal aportacionTrabajador = this.GetCuotaFogasaTrabajador(BaseFogasa);
                        if (aportacionTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar())
                        {
                            this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialFogasaTrabajador.Codigo.ToString(), conceptoSalarialFogasaTrabajador.Descripcion, aportacionTrabajador, BaseFogasa, false, TipoConceptoEnum.PorcentajeBCP, this.Nomina);
                        }
                    }
                }

                // Overtime surcharges are added last, after all ordinary contributions.
                this.AnyadirAportacionAdicionalHorasExtraNormales(true,true);
                // Structural overtime is added after normal overtime, with the same pair of flags.
                this.AnyadirAportacionAdicionalHorasExtraEstructurales(true,true);
            }
        }

        /// <summary>
        /// These are contributions on unused holiday paid at termination. The CC and CP holiday
        /// bases are received directly, and most concepts go to the settlement payslip. Concepts
        /// with a zero base are not created.
        /// </summary>
        protected override void OnAplicarPorcentajesDeCotizacionVacacionesNoDisfrutadas(Sueldo finiquito, decimal baseVacacionesCC,decimal baseVacacionesCP)
        {
            // The holiday flow differs from the monthly one. Work accidents come first, and
            // unemployment is reached directly, without the professional-contingencies gate or the
            // indicator check. Wage guarantee adds only an employer concept. When the indicators
            // are missing, AplicaCotizacionDesempleo returns false, so unemployment is skipped
            // instead of raising an error.
            if (AplicaBasesCotizacion())
            {
                // Comprobamos la cotización
                if (CotizacionFormacion == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoConfigPorcentajesCotizacionContratosFormacion"));
                }

                if (AplicaCentroCotizacionMutuaAccidenteTrabajo())
                {
                    var conceptoSalarialAccidenteTrabajoEnfermedadesProfesionales = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionITEmpresaVacacionesNoDisfrutadas);
                    var conceptoSalarialAccidenteTrabajoEnfermedadesProfesionalesIMS = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionIMSEmpresaVacacionesNoDisfrutadas);
                    // Work accidents on unused holiday use the professional-contingencies holiday
                    // base.
                    var baseITIMS = baseVacacionesCP;
                    decimal itEmpresa = this.GetCuotaITEmpresa(baseITIMS);
                    // The fixed fee makes the quota positive even for a zero base, so the extra
                    // base check keeps these concepts off the settlement when there is no holiday
                    // base.
                    if (itEmpresa > 0 && baseITIMS>0)
                    {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialAccidenteTrabajoEnfermedadesProfesionales.Codigo.ToString(), conceptoSalarialAccidenteTrabajoEnfermedadesProfesionales.Descripcion, itEmpresa, baseITIMS, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    decimal imsEmpresa = this.GetCuotaIMSEmpresa(baseITIMS);
                    if (imsEmpresa > 0 && baseITIMS>0)
                    {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialAccidenteTrabajoEnfermedadesProfesionalesIMS.Codigo.ToString(), conceptoSalarialAccidenteTrabajoEnfermedadesProfesionalesIMS.Descripcion, imsEmpresa, baseITIMS, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                if (AplicaContingenciasComunes())
                {
                    //Contingencias comunes empresa
                    decimal ccEmpresa = this.GetCuotaCCEmpresa(baseVacacionesCC);
                    // The CC employer and worker shares both use baseVacacionesCC for the quota
                    // and for the recorded base.
                    if (ccEmpresa > 0 && baseVacacionesCC>0)
                    {
                        var conceptoSalarialAportacionBCCEmpresaVacacionesNoDisfrutadas = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionBCCEmpresaVacacionesNoDisfrutadas);

                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialAportacionBCCEmpresaVacacionesNoDisfrutadas.Codigo.ToString(), conceptoSalarialAportacionBCCEmpresaVacacionesNoDisfrutadas.Descripcion, ccEmpresa, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    //Contingencias comunes trabajador
                    decimal ccTrabajador = this.GetCuotaCCTrabajador(baseVacacionesCC);
                    // On holidays, the worker CC and MEI deductions are not withheld for
                    // maternity-type situations, layoffs or domestic-regime sick leave, unlike the
                    // training and unemployment worker deductions further down.
                    if (ccTrabajador > 0 && baseVacacionesCC > 0)
                    {
                        var conceptoSalarialDeduccionBCCTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionBCCTrabajadorVacacionesNoDisfrutadas);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialDeduccionBCCTrabajador.Codigo.ToString(), conceptoSalarialDeduccionBCCTrabajador.Descripcion, ccTrabajador, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    //MEI Empresa
                    decimal meiEmpresa = this.GetCuotaMEIEmpresa();
                    // MEI is a fixed amount but is added only when the CC holiday base is
                    // positive.
                    if (meiEmpresa > 0 && baseVacacionesCC > 0)
                    {
                        var conceptoSalarialAportacionEmpresaVacacionesNoDisfrutadasMEI = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasMEI);

                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialAportacionEmpresaVacacionesNoDisfrutadasMEI.Codigo.ToString(), conceptoSalarialAportacionEmpresaVacacionesNoDisfrutadasMEI.Descripcion, meiEmpresa, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    //MEI Trabajador
                    decimal meiTrabajador = this.GetCuotaMEITrabajador();
                    if (meiTrabajador > 0 && baseVacacionesCC > 0)
                    {
                        var conceptoSalarialDeduccionTrabajadorVacacionesNoDisfrutadasMEI = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasMEI);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialDeduccionTrabajadorVacacionesNoDisfrutadasMEI.Codigo.ToString(), conceptoSalarialDeduccionTrabajadorVacacionesNoDisfrutadasMEI.Descripcion, meiTrabajador, baseVacacionesCC, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // cotizacion Adicional Solidaridad
                    if (this.ExcesoBCCVacacionesTramo1 > 0)
                    {
                        // The solidarity bands here use the holiday excesses
                        // ExcesoBCCVacacionesTramo1 to 3 rather than the monthly ones, and they
                        // add their concepts to the settlement.
                        var conceptoSalarialTrabajadorTramo1 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST1);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialTrabajadorTramo1.Codigo.ToString(), conceptoSalarialTrabajadorTramo1.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo1, this.ExcesoBCCVacacionesTramo1, false, TipoConceptoEnum.PorcentajeBCC, finiquito);

                        var conceptoSalarialEmpresaTramo1 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST1);

                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresaTramo1.Codigo.ToString(), conceptoSalarialEmpresaTramo1.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo1, this.ExcesoBCCVacacionesTramo1, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    if (this.ExcesoBCCVacacionesTramo2 > 0)
                    {
                        var conceptoSalarialTrabajadorTramo2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST2);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialTrabajadorTramo2.Codigo.ToString(), conceptoSalarialTrabajadorTramo2.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo2, this.ExcesoBCCVacacionesTramo2, false, TipoConceptoEnum.PorcentajeBCC, finiquito);

                        var conceptoSalarialEmpresaTramo2 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST2);

                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresaTramo2.Codigo.ToString(), conceptoSalarialEmpresaTramo2.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo2, this.ExcesoBCCVacacionesTramo2, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    if (this.ExcesoBCCVacacionesTramo3 > 0)
                    {
                        var conceptoSalarialTrabajadorTramo3 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionTrabajadorVacacionesNoDisfrutadasCAST3);

                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialTrabajadorTramo3.Codigo.ToString(), conceptoSalarialTrabajadorTramo3.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadTrabajadorTramo3, this.ExcesoBCCVacacionesTramo3, false, TipoConceptoEnum.PorcentajeBCC, finiquito);

                        var conceptoSalarialEmpresaTramo3 = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionEmpresaVacacionesNoDisfrutadasCAST3);

                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialEmpresaTramo3.Codigo.ToString(), conceptoSalarialEmpresaTramo3.Descripcion, this.BasesCotizacion.CotizacionAdicionalSolidaridadEmpresaTramo3, this.ExcesoBCCVacacionesTramo3, false, TipoConceptoEnum.PorcentajeBCC, finiquito);
                    }

                    // The retirement-solidarity, firefighter and civil-servant bonuses all receive
                    // baseVacacionesCC in both base arguments, together with the concepts found
                    // under codes 609 and 410. Each condition is checked separately, so more than
                    // one bonus may apply.
                    if (this.AplicaCotizacionAdicionalSolidaridadPorJubililacion())
                    {
                        // These extra bonuses look for the concepts added to the settlement by
                        // codes 609 and 410, so they must run after the CC concepts above.
                        AnyadirBonificacionAdicionalSolidaridadPorJubilacion(finiquito, baseVacacionesCC, baseVacacionesCC, finiquito.Conceptos.Where(x => x.Codigo == 609.ToString()).FirstOrDefault(), finiquito.Conceptos.Where(x => x.Codigo == 410.ToString()).FirstOrDefault());
                    }

                    if (this.AplicaCotizacionAdicionalPorJubilacionBomberos())
                    {
                        AnyadirBonificacionCotizacionAdicionalJubilacionBomberos(finiquito, baseVacacionesCC, baseVacacionesCC, finiquito.Conceptos.Where(x => x.Codigo == 609.ToString()).FirstOrDefault(), finiquito.Conceptos.Where(x => x.Codigo == 410.ToString()).FirstOrDefault());
                    }

                    if(this.AplicaFuncionariosIntegradosAyuntamientos() || this.AplicaFuncionariosNuevoIngresoAyuntamientos() || this.AplicaInterinosIntegradosAyuntamientos())
                    {
                        AnyadirBonificacionCotizacionFuncionarios(finiquito, baseVacacionesCC, baseVacacionesCC, finiquito.Conceptos.Where(x => x.Codigo == 609.ToString()).FirstOrDefault(), finiquito.Conceptos.Where(x => x.Codigo == 410.ToString()).FirstOrDefault());
                    }
                    // On the settlement, the practice reduction uses the concepts under codes 609
                    // and 410 instead of the codes 601 and 400 used in the monthly method.
                    if (this.AplicaTrabajadorPracticas())
                    {
                        AnyadirBonificacionReduccionPracticas(finiquito, finiquito.Conceptos.Where(x => x.Codigo == 609.ToString()).FirstOrDefault(), finiquito.Conceptos.Where(x => x.Codigo == 410.ToString()).FirstOrDefault());
                    }
                }

                // Only the employer wage-guarantee share is charged on unused holiday, on the CP
                // holiday base.
                if (this.AplicaCotizacionFondoGarantiaSocial())
                {
                    var conceptoSalarialFogasaEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFogasaEmpresaVacacionesNoDisfrutadas);
                    decimal aportacionEmpresa = this.GetCuotaFogasaEmpresa(baseVacacionesCP);

                    if (aportacionEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialFogasaEmpresa.Codigo.ToString(), conceptoSalarialFogasaEmpresa.Descripcion, aportacionEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                // Training on holidays computes and records both shares on baseVacacionesCP.
                if (this.AplicaCotizacionFormacionProfesional())
                {
                    var conceptoSalarialFormacionTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionFormacionProfesionalTrabajadorVacacionesNoDisfrutadas);
                    var conceptoSalarialFormacionEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionFormacionProfesionalEmpresaVacacionesNoDisfrutadas);

                    decimal formacionTrabajador = this.GetCuotaFormacionTrabajador(baseVacacionesCP);
                    // The training worker share is withheld under the maternity, layoff and
                    // domestic-regime conditions, and it also needs a positive CP holiday base.
                    if (formacionTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0)
                    {
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialFormacionTrabajador.Codigo.ToString(), conceptoSalarialFormacionTrabajador.Descripcion, formacionTrabajador, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    decimal formacionEmpresa = this.GetCuotaFormacionEmpresa(baseVacacionesCP);
                    if (formacionEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialFormacionEmpresa.Codigo.ToString(), conceptoSalarialFormacionEmpresa.Descripcion, formacionEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }

                // This check requires AplicaBasesCotizacion and non-null indicators with
                // CotizaDesempleo set, so the contract check below is reached only in that case.
                if (this.AplicaCotizacionDesempleo())
                {
                    var conceptoSalarialDesempleoTrabajador = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.DeduccionDesempleoTrabajadorVacacionesNoDisfrutadas);
                    var conceptoSalarialDesempleoEmpresa = this.ConceptosCalculadosService.ObtenerConceptoSalarial(ConceptosNominaEnum.AportacionDesempleoEmpresaVacacionesNoDisfrutadas);

                    // The employer unemployment quota reads the contract's percentage, so a
                    // contract is required before computing it.
                    if (this.Contrato == null)
                    {
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CalculoNoDefinidoContrato"));
                    }

                    // Both unemployment shares use baseVacacionesCP. For unpaid trainees the
                    // getters return zero, so no concept is created.
                    decimal desempleoTrabajador = this.GetCuotaDesempleoTrabajador(baseVacacionesCP);
                    if (desempleoTrabajador > 0 && !this.AplicaMaternidadPaternidadRiesgoEmbarazoEre() && !this.AplicaITRegimenEmpleadosHogar() && baseVacacionesCP > 0)
                    {
                        this.CrearYAnyadirConceptoDeduccionSeguridadSocial(conceptoSalarialDesempleoTrabajador.Codigo.ToString(), conceptoSalarialDesempleoTrabajador.Descripcion, desempleoTrabajador, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }

                    decimal desempleoEmpresa = this.GetCuotaDesempleoEmpresa(baseVacacionesCP);
                    if (desempleoEmpresa > 0 && baseVacacionesCP > 0)
                    {
                        this.CrearYAnyadirAportacionSeguridadSocialEmpresa(conceptoSalarialDesempleoEmpresa.Codigo.ToString(), conceptoSalarialDesempleoEmpresa.Descripcion, desempleoEmpresa, baseVacacionesCP, false, TipoConceptoEnum.PorcentajeBCP, finiquito);
                    }
                }
            }
        }

        private decimal GetCuotaCCEmpresa(decimal bc)
        {
            // The employer common-contingencies share starts as a fixed monthly fee, not a
            // percentage of the base. Unpaid trainees get a daily amount times the days
            // contributed instead, capped at the monthly limit. For example, 2.50 a day times 30
            // days gives 75, which becomes 60 if the limit is 60.
            decimal cuotaCCEmpresa = CotizacionFormacion.ContingenciasComunesEmpresa;
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                // The daily amount times the days contributed is capped at the monthly limit, so
                // long months do not exceed it.
                cuotaCCEmpresa = CotizacionFormacion.ImporteDiarioContingenciasComunesEmpresa * this.DiasCotizados;
                if(cuotaCCEmpresa> CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa)
                {
                    cuotaCCEmpresa = CotizacionFormacion.LimiteMensualContingenciasComunesEmpresa;
                }
            }

            //aplicar porcentaje si bc mayor que minimo
            if (AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                // For example, a fixed fee of 50, a base of 1500 and a pro-rated minimum of 1200
                // at 23.6% give 50 + 300 × 0.236 = 120.80 before rounding. The minimum is
                // recomputed with the same day count, so the comparison and the excess use the
                // same value.
                cuotaCCEmpresa += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeContingenciasComunesEmpresa / 100;
            }

            // Rounding is applied once to the final quota, after the cap and the increment.
            return DecimalExtensions.Redondear(cuotaCCEmpresa);
        }

        private decimal GetCuotaCCTrabajador(decimal bc)
        {
            // Unpaid trainees return zero before the fixed fee is read.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // Trainees in a practice period pay the fixed worker fee less a percentage reduction.
            // For example, a fee of 10 with a 50% reduction gives 5. Unpaid trainees pay no worker
            // share at all and return zero above.
            decimal cuotaCCTrabajador = CotizacionFormacion.ContingenciasComunesTrabajador;
            if(AplicaTrabajadorPracticas())
            {
                cuotaCCTrabajador -= cuotaCCTrabajador * CotizacionFormacion.PorcentajeReduccionContingenciasComunes / 100;
            }

            //aplicar porcentaje si bc mayor que minimo
            if (this.AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                // AplicaIncrementoCuotaFija is false for trainees in a practice period, so the
                // reduced fee above and this increment never combine.
                cuotaCCTrabajador += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeContigenciasComunesTrabajador / 100;
            }

            return DecimalExtensions.Redondear(cuotaCCTrabajador);
        }

        /// <summary>
        /// The work-accident sick-leave quota is a fixed employer fee, replaced by a capped daily
        /// amount for unpaid trainees, plus an increment at PorcentajeIT on the excess over the CC
        /// minimum.
        /// </summary>
        private decimal GetCuotaITEmpresa(decimal bc)
        {
            decimal cuotaITEmpresa = CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesITEmpresa;
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                // Unpaid trainees pay the work-accident sick-leave share as a daily amount times
                // days, with a monthly cap.
                cuotaITEmpresa = CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesITEmpresa * this.DiasCotizados;
                // For example, a daily amount of 0.50 over 30 days gives 15, reduced to 12 if the
                // monthly cap is 12.
                if (cuotaITEmpresa > CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa)
                {
                    cuotaITEmpresa = CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesITEmpresa;
                }
            }

            //aplicar porcentaje si bc mayor que minimo
            if (AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                cuotaITEmpresa += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeIT / 100;
            }

            return DecimalExtensions.Redondear(cuotaITEmpresa);
        }

        /// <summary>
        /// Same structure as GetCuotaITEmpresa, with the IMS fee, daily amount, cap and
        /// PorcentajeIMS.
        /// </summary>
        private decimal GetCuotaIMSEmpresa(decimal bc)
        {
            decimal cuotaIMSEmpresa = CotizacionFormacion.AccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                // Unpaid trainees pay the permanent-disability and death share as a daily amount
                // times days, with a monthly cap.
                cuotaIMSEmpresa = CotizacionFormacion.ImporteDiarioAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa * this.DiasCotizados;
                if (cuotaIMSEmpresa > CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa)
                {
                    cuotaIMSEmpresa = CotizacionFormacion.LimiteMensualAccidenteTrabajoEnfermedadesProfesionalesIMSEmpresa;
                }
            }
            //aplicar porcentaje si bc mayor que minimo
            if (AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                cuotaIMSEmpresa += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeIMS / 100;
            }

            return DecimalExtensions.Redondear(cuotaIMSEmpresa);
        }

        private decimal GetCuotaDesempleoTrabajador(decimal bc)
        {
            // Unpaid trainees do not contribute to unemployment, training or the wage guarantee
            // fund. Only the CC and work-accident employer shares and the MEI remain.
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // This is the fixed worker unemployment fee. The increment uses
            // PorcentajeDesempleoTrabajador, while the employer getter derives its percentage from
            // the contract.
            decimal cuotaDesempleoTrabajadorTemporal = CotizacionFormacion.DesempleoTrabajador;
            //aplicar porcentaje si bc mayor que minimo
            if (AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                cuotaDesempleoTrabajadorTemporal += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeDesempleoTrabajador / 100;
            }

            return DecimalExtensions.Redondear(cuotaDesempleoTrabajadorTemporal);
        }

        private decimal GetCuotaDesempleoEmpresa(decimal bc)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // The employer unemployment fixed fee is the starting value. For unpaid trainees zero
            // is returned above, before the contract is consulted.
            decimal cuotaDesempleoEmpresa = CotizacionFormacion.DesempleoEmpresa;
            // The contract percentage is adjusted by the class rules before it is applied to the
            // excess over the minimum.
            var porcentajeDesempleoEmpresa = Contrato.PorcentajeDesempleoEmpresa(PorcentajesCotizacion, Ficha);
            // Both percentage calls run before the increment check, so they are evaluated even
            // when no increment ends up being added.
            porcentajeDesempleoEmpresa = AplicarPorcentajeDesempleoEmpresa(porcentajeDesempleoEmpresa);

            //aplicar porcentaje si bc mayor que minimo
            if (AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                cuotaDesempleoEmpresa += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * porcentajeDesempleoEmpresa / 100;
            }

            return DecimalExtensions.Redondear(cuotaDesempleoEmpresa);
        }

        private decimal GetCuotaFormacionTrabajador(decimal bc)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // The training worker increment uses PorcentajeFormacionTrabajador, whereas the
            // employer getter below reads PorcentajesCotizacion.
            decimal cuotaFormacionTrabajador = CotizacionFormacion.FormacionProfesionalTrabajador;
            //aplicar porcentaje si bc mayor que minimo
            if (AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                cuotaFormacionTrabajador += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajeFormacionTrabajador / 100;
            }
            return DecimalExtensions.Redondear(cuotaFormacionTrabajador);
        }

        private decimal GetCuotaFormacionEmpresa(decimal bc)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            decimal cuotaFormacionEmpresa = CotizacionFormacion.FormacionProfesionalEmpresa;
            //aplicar porcentaje si bc mayor que minimo
            if (AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                // The percentage comes from the general contribution percentages, not from the
                // training configuration.
                cuotaFormacionEmpresa += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajesCotizacion.FormacionProfesionalEmpresa / 100;
            }
            return DecimalExtensions.Redondear(cuotaFormacionEmpresa);
        }

        private decimal GetCuotaFogasaEmpresa(decimal bc)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // Both wage-guarantee getters take their increment percentages from
            // PorcentajesCotizacion, not from CotizacionFormacion.
            decimal cuotaFogasaEmpresa = CotizacionFormacion.FondoGarantiaSalarialEmpresa;
            //aplicar porcentaje si bc mayor que minimo
            if (AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                cuotaFogasaEmpresa += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajesCotizacion.FondoGarantiaSalarialEmpresa / 100;
            }

            return DecimalExtensions.Redondear(cuotaFogasaEmpresa);
        }

        private decimal GetCuotaFogasaTrabajador(decimal bc)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                return 0;
            }

            // This is the fixed worker wage-guarantee fee. It is charged in the monthly method
            // only, since the holiday method adds no worker wage-guarantee concept.
            decimal cuotaFogasaTrabajador = CotizacionFormacion.FondoGarantiaSalarialTrabajador;
            //aplicar porcentaje si bc mayor que minimo
            if (AplicaIncrementoCuotaFija && bc > ObtenerMinimoMesCalculadoCC(DiasCotizados))
            {
                cuotaFogasaTrabajador += (bc - ObtenerMinimoMesCalculadoCC(DiasCotizados)) * PorcentajesCotizacion.FondoGarantiaSalarialTrabajador / 100;
            }

            return DecimalExtensions.Redondear(cuotaFogasaTrabajador);
        }

        private decimal GetCuotaMEITrabajador()
        {
            // The intergenerational equity mechanism (MEI) is a fixed amount from the training
            // configuration, not a percentage of the base. It is zero when it does not apply.
            decimal cuotaMEITrabajador = 0;

            if (AplicaMEI) cuotaMEITrabajador = CotizacionFormacion.EquidadIntergeneracionalMEITrabajador;

            return DecimalExtensions.Redondear(cuotaMEITrabajador);
        }

        /// <summary>
        /// Employer MEI mirrors the worker one: the configured fixed amount when AplicaMEI holds,
        /// otherwise zero, with no dependence on any base.
        /// </summary>
        private decimal GetCuotaMEIEmpresa()
        {
            decimal cuotaMEIEmpresa = 0;

            if (AplicaMEI)
                cuotaMEIEmpresa = CotizacionFormacion.EquidadIntergeneracionalMEIEmpresa;

            return DecimalExtensions.Redondear(cuotaMEIEmpresa);
        }

        /// <summary>
        /// Three conditions must all hold: the worker is not in a practice period,
        /// EsFormacionEnAlternancia is true for Ficha, and the period start passes a date test.
        /// Because &amp;&amp; binds tighter than ||, the date test is true in two cases. Either the
        /// start is on or after the earlier cutoff and this is a calculation simulation that is not
        /// an income-tax simulation, or the start is on or after the later cutoff, whatever the
        /// simulation flags are.
        /// </summary>
        private bool AplicaIncrementoCuotaFija
        {
            get
            {
                //Trabajadores en prácticas no cotizan incremento cuota fija
                return !this.AplicaTrabajadorPracticas() &&  this.Trabajador.EsFormacionEnAlternancia(Ficha) && ((this.FechaInicio >= new DateTime(2023, 1, 1)) && SimulacionCalculo && !SimulacionIRPF || (this.FechaInicio >= new DateTime(2024, 5, 1)));
            }
        }

        protected override void AnyadirBonificacionesAdicionales()
        {
            // Training-hour, distance-training and tutoring bonuses are added after the base
            // class's bonuses.
            base.AnyadirBonificacionesAdicionales();

            // The three training calculators are applied in turn to the monthly Nomina: classroom
            // training hours, then distance training hours, then tutoring hours.
            var formacion=BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacion();
            CalcularYAnyadirBonificacionASueldo(formacion, this.Nomina);

            var distancia = BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacionDistancia();
            CalcularYAnyadirBonificacionASueldo(distancia, this.Nomina);

            // Tutoring goes last, after both training-hour bonuses are on the payslip.
            var tutoria = BonificacionesCalculatorFactory.ObtenerCalculadorHorasTutoria();
            CalcularYAnyadirBonificacionASueldo(tutoria, this.Nomina);
        }

        public override decimal ObtenerMinimoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            // The monthly minimum is prorated over a 30-day month and rounded. For example, a
            // minimum of 1200 over 15 days gives 1200 / 30 * 15 = 600.
            return DecimalExtensions.Redondear(this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta);
        }

        /// <summary>
        /// The CP minimum equals the CC minimum, so the CP quota increments, which are measured
        /// against the CC minimum, match this value.
        /// </summary>
        public override decimal ObtenerMinimoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            return DecimalExtensions.Redondear(this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta);
        }

        /// <summary>
        /// Maximum and minimum use the same formula, so for a given day count the allowed range
        /// collapses to one value. For 15 days with a 1200 minimum, both are 600.
        /// </summary>
        public override decimal ObtenerMaximoMesCalculadoCC(decimal diasCotizadosAlta)
        {
            //El máximo son los mínimos en Regimen Mar
            return DecimalExtensions.Redondear(this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta);
        }

        public override decimal ObtenerMaximoMesCalculadoCP(decimal diasCotizadosAlta)
        {
            //El máximo son los mínimos en Regimen Mar
            return DecimalExtensions.Redondear(this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases * diasCotizadosAlta);
        }

        internal override decimal BRDCC(VariacionPeriodoIT variacion)
        {
            // The daily regulatory base is the monthly minimum divided by 30. It does not depend
            // on the variation passed in, and it is not rounded, unlike the monthly values.
            return this.Tarifa.ObtenerMinimoMensualDeMinimos() / this.DiasMesBases;
        }

        internal override decimal BRDCP(VariacionPeriodoIT variacion)
        {
            // The professional-contingencies daily base is the same as the common-contingencies
            // one.
            return this.BRDCC(variacion);
        }

        /// <summary>
        /// dias_Activos is used only when the worker is not an unpaid trainee, by passing it to the
        /// base implementation.
        /// </summary>
        public override decimal ObtenerDiasDevengados(decimal dias_Activos)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (Centro == null)
                {
                    // Centro and Ficha are checked explicitly, and the exception message carries
                    // the property name.
                    throw new NullReferenceException(nameof(Centro));
                }
                if (Ficha == null)
                {
                    throw new NullReferenceException(nameof(Ficha));
                }
                // The start value is replaced below. The helper's int result is cast to decimal
                // before the leave days are subtracted.
                decimal diasDevengados = 0;
                // Without real practice days set in the variation, days cannot be accrued for an
                // unpaid trainee.
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    // The same translated label is raised by all four day-count overrides when the
                    // practice-day variation is missing or has no days.
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                
                // Unpaid trainees accrue days from the real practice-day list, not calendar days,
                // and days on leave are then subtracted. The result can go negative and is floored
                // at zero just below. No weekday is excluded here, unlike the Monday-to-Friday and
                // Monday-to-Saturday variants.
                diasDevengados = (decimal) DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(this.FechaInicio, this.FechaFin, this.VariacionDiasJornadasRealesPracticas.Dias, this.Ficha.DatosContrato, new List<DayOfWeek>()) - this.DiasBajaDevengados;

                // For example, 22 real practice days with 3 days of leave give 19, while 2
                // practice days with 5 days of leave give -3, which is returned as 0.
                if (diasDevengados < 0)
                {
                    return 0;
                }
                // A full 31-day month is brought back to the 30-day month used for bases
                // (DiasMesBases), but only when the contract data has a tariff. Without a tariff
                // the 31 days are kept.
                if (diasDevengados == 31 && Ficha != null && Ficha.DatosContrato != null)
                {
                    if (Ficha.DatosContrato.Tarifa != null)
                    {
                        diasDevengados = this.DiasMesBases;
                    }
                }

                return diasDevengados;
            }
            // Workers who are not unpaid trainees use the inherited count with the given active
            // days.
            return base.ObtenerDiasDevengados(dias_Activos);
        }

        /// <summary>
        /// This uses the dates passed in rather than FechaInicio and FechaFin, so callers can count
        /// a sub-period of the payslip.
        /// </summary>
        public override int ObtenerNumeroDiasDevengadosLunesAViernes(DateTime fechaInicio, DateTime fechaFin)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
              
                // Saturdays and Sundays are excluded when counting practice days.
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin, this.VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek>() { DayOfWeek.Saturday, DayOfWeek.Sunday});
            }
            return base.ObtenerNumeroDiasDevengadosLunesAViernes(fechaInicio, fechaFin);
        }

        /// <summary>
        /// Same as the Monday-to-Friday override, but excluding Sundays only.
        /// </summary>
        public override int ObtenerNumeroDiasDevengadosLunesASabado(DateTime fechaInicio, DateTime fechaFin)
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    // Each override repeats the variation check itself, so none relies on another
                    // having run first.
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                // Only Sundays are excluded.
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(fechaInicio, fechaFin, this.VariacionDiasJornadasRealesPracticas.Dias, Ficha.DatosContrato, new List<DayOfWeek>() { DayOfWeek.Sunday});

            }
            return base.ObtenerNumeroDiasDevengadosLunesASabado(fechaInicio, fechaFin);
        }

        /// <summary>
        /// Unlike ObtenerDiasDevengados, days on leave are not subtracted here, and no 31-to-30
        /// adjustment or zero floor is applied, so days worked can exceed days accrued.
        /// </summary>
        protected override decimal ObtenerDiasTrabajados()
        {
            if (this.AplicaTrabajadorPracticasNoRemuneradas())
            {
                if (this.VariacionDiasJornadasRealesPracticas == null || this.VariacionDiasJornadasRealesPracticas.TotalDias <= 0)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                }
                // For unpaid trainees, days worked equal the real practice days in the period,
                // with no weekday excluded.
                return DiasCalculoNominaHelper.ObtenerNumeroDiasDevengadosConJornadaRealPractica(this.FechaInicio, this.FechaFin, this.VariacionDiasJornadasRealesPracticas.Dias, this.Ficha.DatosContrato, new List<DayOfWeek>());
            }
            return base.ObtenerDiasTrabajados();
        }
    }
}
