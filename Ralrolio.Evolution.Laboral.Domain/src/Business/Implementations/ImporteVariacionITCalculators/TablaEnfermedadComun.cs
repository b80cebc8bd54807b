/*
 * Works out the daily benefit for a common-illness incapacity period and builds the payroll
 * segments (Tramo) that cover it. The constructor picks a daily base, BRD, from several sources.
 * It also finds this variation's ImporteVariacionIT in calculo.CalculoPrestacionesIT.
 * PrestacionEmpresa and IndemnizacionINSS turn a day number into a 0%, 60% or 75% entry of BRD.
 * The CrearTramo* methods count those stored entries by type and percentage to place company, INSS
 * 60% and INSS 75% segments inside a payroll period, and prorate the IT contribution bases over
 * them. The constructor writes BRDCCSimulada and BRDCPSimulada back onto the shared calculo, so
 * later instances built on the same calculo reuse those values.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    using System;
    using System.Linq;

    using Ralrolio.Core.Infraestructure.CrossCutting;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
    using Ralrolio.Evolution.Laboral.Domain.Calculos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;

    /// <summary>
    /// Day thresholds are cumulative. Unless the variation overrides them, days 1–3 are at 0%,
    /// company 60% runs to day 15 (day 8 in the household-employee regime), INSS 60% runs five more
    /// days, and INSS 75% covers every later day.
    /// </summary>
    public class TablaEnfermedadComun : TablaPorcentajesIT
    {
        /// <summary>
        /// The variation being costed; its Id is the key used to find its entries in the shared
        /// prestaciones results.
        /// </summary>
        internal VariacionPeriodoIT variacion;

        /// <summary>
        /// The payroll calculation this table reads bases, regime flags and existing tramos from.
        /// The constructor also writes cached simulated bases back into it.
        /// </summary>
        internal CalculoNominaBase calculo;
        
        /// <summary>
        /// Stays null when calculo has no CalculoPrestacionesIT or no entry matches the variation's
        /// Id. Every Dias* property and every tramo builder then treats the counts and bases as
        /// zero.
        /// </summary>
        internal ImporteVariacionIT importeVariacionIT = null;

        // ------------------------------------------------------------------------------------------------
        public TablaEnfermedadComun(VariacionPeriodoIT variacion, CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null) : base(variacion, calculo)
        {
            // Stored again here as well as passed to the base constructor, so the members of this
            // class can use them.
            this.variacion = variacion;
            this.calculo = calculo;

            // BRD has a fixed order of priority: an explicit arrears base above zero wins, then
            // the variation's own illness base above zero, then the base computed by
            // calculo.BRDCC. A null or zero value at one level falls through to the next.
            if (baseRegDiariaAtrasoCC != null && baseRegDiariaAtrasoCC > 0)
            {
                this.BRD = baseRegDiariaAtrasoCC.Value;
            }
            else
            {
                if (variacion.BaseRegDiariaDeEnfermedad.HasValue &&
                    variacion.BaseRegDiariaDeEnfermedad.Value > 0)
                {
                    this.BRD = variacion.BaseRegDiariaDeEnfermedad.Value;
                }
                else
                {
                    // This result may be zero. The next block treats zero as having no usable
                    // base.
                    this.BRD = this.calculo.BRDCC(variacion);
                }
            }

            // Fallback when no source above gave a base. A simulated base already cached on
            // calculo is reused, so only the first table built on a calculo runs the simulation.
            if (this.BRD == 0)
            {
                if (this.calculo.BRDCCSimulada > 0)
                {
                    this.BRD = this.calculo.BRDCCSimulada;
                }
                else if (this.calculo.AplicaBasesCotizacion())
                {
                    // Simulates the payroll for the calculo's own dates without variations. This
                    // yields normalized CC and CP bases to divide per day.
                    var calculoNominaSimulada = calculo.CalcularNominaSimuladaSinVariaciones(calculo, true, true, calculo.FechaInicio, calculo.FechaFin, true);

                    // For part-time work outside the agrarian regime, the divisor is the span from
                    // FechaInicio to FechaFin as counted by TotalDays, not the simulated payroll's
                    // DiasCotizados.
                    var diasCotizados = calculoNominaSimulada.Ficha.EsCalculoTiempoParcial && !calculoNominaSimulada.EsCalculoNominaRegimenAgrario ? calculoNominaSimulada.FechaInicio.TotalDays(calculoNominaSimulada.FechaFin) : calculoNominaSimulada.DiasCotizados;
                    // In the fruit, vegetable and canning special system the day count is scaled
                    // by the calculo's coefficient. For example, 30 days with a coefficient of 1.5
                    // gives a divisor of 45.
                    if (this.calculo.EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                    {
                        diasCotizados *= this.calculo.CoeficienteDiasCotizacion;
                    }
                    // For example, a normalized CC base of 3000 over 30 days gives a BRD of 100.
                    // The value is cached on calculo so later tables skip the simulation.
                    this.BRD = calculoNominaSimulada.BCCNormalizada / diasCotizados;
                    this.calculo.BRDCCSimulada = this.BRD;

                    // The CP daily base is cached the same way, then passed through the simulated
                    // payroll's NormalizarBRDCP with the same day count.
                    this.calculo.BRDCPSimulada = calculoNominaSimulada.BCPNormalizada / diasCotizados;
                    this.calculo.BRDCPSimulada = calculoNominaSimulada.NormalizarBRDCP(this.calculo.BRDCPSimulada, diasCotizados);
                }
                else
                {
                    // When contribution bases do not apply, both cached values are reset to zero.
                    // BRD also stays zero in this case.
                    this.calculo.BRDCCSimulada = 0;
                    this.calculo.BRDCPSimulada = 0;
                }
            }

            // The lookup must run in the constructor, before any Dias* property or tramo builder
            // reads importeVariacionIT. FirstOrDefault leaves null when no entry has this
            // variation's Id.
            if (calculo.CalculoPrestacionesIT != null && calculo.CalculoPrestacionesIT.ImportePrestaciones != null)
            {
                this.importeVariacionIT = calculo.CalculoPrestacionesIT.ImportePrestaciones.Where(x => x.Variacion.Id == variacion.Id).FirstOrDefault();
            }

            // This runs last, so for a part-time contract a positive BaseRegDiariaPrestacion
            // replaces whichever BRD was chosen above, even an explicit arrears base.
            if (variacion.BaseRegDiariaPrestacion != null && variacion.BaseRegDiariaPrestacion.HasValue)
            {
                // Si es contrato a tiempo parcial hay que usar esta base.
                if (variacion.BaseRegDiariaPrestacion.Value > 0)
                {
                    if (calculo.Ficha.DatosContrato.ContratoTiempoParcial)
                    {
                        this.BRD = variacion.BaseRegDiariaPrestacion.Value;
                    }
                }
            }
        }

        // ------------------------------------------------------------------------------------------------
        public override decimal DiasAlCeroPorciento
        {
            get
            {
                // Without stored entries the count is 0, even if the variation carries an
                // override. With entries, a non-null variation override is returned instead of the
                // count.
                if (this.importeVariacionIT != null && this.importeVariacionIT.ImportesPrestacionesYGarantias != null)
                {
                    if (this.variacion.NumDiasAlCeroPorciento != null)
                    {
                        return this.variacion.NumDiasAlCeroPorciento.Value;
                    }

                    // Each stored entry stands for one day, so the number of company entries at 0%
                    // is the number of unpaid days.
                    return this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa && x.Porcentaje == 0).Count();
                }
                return 0;
            }
        }

        // ------------------------------------------------------------------------------------------------
        public override decimal DiasAl60PorcientoEmpresa
        {
            get
            {
                // Same pattern as the 0% count: no entries gives 0, and a non-null variation
                // override takes precedence over counting.
                if (this.importeVariacionIT != null && this.importeVariacionIT.ImportesPrestacionesYGarantias != null)
                {
                    if (this.variacion.NumDiasAl60PorcientoEmpresa != null)
                    {
                        return this.variacion.NumDiasAl60PorcientoEmpresa.Value;
                    }

                    // Counts company-paid days at 60% among the stored entries of this variation.
                    return this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa && x.Porcentaje == 60).Count();
                }
                return 0;
            }
        }

        // ------------------------------------------------------------------------------------------------
        public override decimal DiasAl60PorcientoINSS
        {
            get
            {
                // Returns 0 without entries. Otherwise the variation's INSS 60% override is
                // returned if set, else the count.
                if (this.importeVariacionIT != null && this.importeVariacionIT.ImportesPrestacionesYGarantias != null)
                {
                    if (this.variacion.NumDiasAl60PorcientoINSS != null)
                    {
                        return this.variacion.NumDiasAl60PorcientoINSS.Value;
                    }

                    // Counts INSS-paid entries at 60%. CalcularPrestacionINSSEnfermedad uses this
                    // value as the divisor when it prorates the INSS amount.
                    return this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 60).Count();
                }
                return 0;
            }
        }

        // ------------------------------------------------------------------------------------------------
        public override decimal DiasAl75PorcientoINSS
        {
            get
            {
                // Returns 0 without entries. Otherwise the variation's INSS 75% override is
                // returned if set, else the count.
                if (this.importeVariacionIT != null && this.importeVariacionIT.ImportesPrestacionesYGarantias != null)
                {
                    if (this.variacion.NumDiasAl75PorcientoINSS != null)
                    {
                        return this.variacion.NumDiasAl75PorcientoINSS.Value;
                    }

                    // Counts INSS-paid entries at 75%. CalcularPrestacionINSSEnfermedad75 uses it
                    // as its proration divisor.
                    return this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75).Count();
                }

                return 0;
            }
        }

        // ------------------------------------------------------------------------------------------------
        internal virtual Tramo CrearTramoPrestacionEmpresa(PeriodoCalculoNomina periodo)
        {
            // The IT contribution bases cover the whole sick leave. They stay zero without an
            // ImporteVariacionIT, which gives a tramo with zero bases.
            decimal baseCCVariacionPeriodo = 0;
            decimal baseCPVariacionPeriodo = 0;
            if (this.importeVariacionIT != null)
            {
                baseCCVariacionPeriodo = importeVariacionIT.BCCIncapacidadTemporal;
                baseCPVariacionPeriodo = importeVariacionIT.BCPIncapacidadTemporal;
            }

            // Total contributed sick-leave days of the variation. It is used below to turn the
            // whole-leave bases into a per-day amount.
            var totalDiasBaja = this.variacion.NumDiasBajaCotizados(calculo);

            decimal diasEmpresaNoTrabajados = 0;
            if (this.importeVariacionIT != null && this.importeVariacionIT.ImportesPrestacionesYGarantias != null)
            {
                // Only company entries dated inside this period count, so company days that fell
                // in an earlier period are excluded here.
                diasEmpresaNoTrabajados = this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa
                    && x.Fecha.Between(periodo.FechaInicio, periodo.FechaFin)).Count();
            }

            // Despite its name, this is the end of the company tramo, at the end of the day. For
            // example, a period starting on the 1st with 12 company days ends on the 12th. With
            // zero days it lands on the day before the period start.
            DateTime fechaInicio = periodo.FechaInicio.AddDays((double)diasEmpresaNoTrabajados - 1).EndOfDay();

            if (this.calculo.EsCalculoCotizacionJornadasReales)
            {
                // Under real-workday contribution the count is replaced by the practical workdays
                // from the period start to that end date.
                diasEmpresaNoTrabajados = periodo.FechaInicio.TotalDaysConJornadaRealPracticas(fechaInicio, this.calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }

            // Comprobar si los días no trabajados de EMPRESA están dentro del periodo o son días previos
            if (!periodo.FechaInicio.AddDays((double)(diasEmpresaNoTrabajados - 1)).EndOfDay().Between(periodo.FechaInicio, periodo.FechaFin))
            {
                return null;
            }

            if (diasEmpresaNoTrabajados == 0)
            {
                return null;
            }

            // Partial ERE work and partial maternity/paternity work each adjust the day count
            // before the bases are prorated. Both adjustments are measured over the same start and
            // end dates.
            if (this.calculo.DiasEreParcial > 0)
            {
                diasEmpresaNoTrabajados = this.calculo.GetDiasEreParcialTrabajado(diasEmpresaNoTrabajados, periodo.FechaInicio, fechaInicio);
            }
            diasEmpresaNoTrabajados = this.calculo.GetDiasMatPatParcialNoTrabajado(diasEmpresaNoTrabajados, periodo.FechaInicio, fechaInicio);

            // Per-day share of the whole-leave base times this tramo's days. For example, BCC 3000
            // over 30 leave days with 12 company days gives 1200. A zero leave total divides by 1,
            // so the full base is multiplied by the days.
            decimal baseCCCalculoPeriodo = (baseCCVariacionPeriodo / (totalDiasBaja == 0 ? 1 : totalDiasBaja)) * diasEmpresaNoTrabajados;
            decimal baseCPCalculoPeriodo = (baseCPVariacionPeriodo / (totalDiasBaja == 0 ? 1 : totalDiasBaja)) * diasEmpresaNoTrabajados;


            decimal? cuotaDESEM = null;
            decimal? cuotaFOGASA = null;
            decimal? cuotaFP = null;
            // && binds tighter than ||, so for the artists regime the multi-employment percentage
            // test is skipped and only AplicaCotizacionDesempleo decides. Otherwise unemployment,
            // FOGASA and FP each get the rounded CP base only when their percentage is under 100
            // and differs from the CC percentage. In all other cases they are left null.
            if (calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo || calculo.EsCalculoRegimenArtistas)
            {
                if (this.calculo.AplicaCotizacionDesempleo())
                {
                    cuotaDESEM = baseCPCalculoPeriodo.Redondear();
                }
            }
            if (calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo && this.calculo.AplicaCotizacionFondoGarantiaSocial())
            {
                cuotaFOGASA = baseCPCalculoPeriodo.Redondear();
            }
            if (calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo && this.calculo.AplicaCotizacionFormacionProfesional())
            {
                cuotaFP = baseCPCalculoPeriodo.Redondear();
            }

            // The six zeros and the final flag are passed as shown. The flag is the inverse of
            // EsPagoDirecto, so a direct-payment variation gets false. Both start and end lie
            // within the period, as checked above.
            var ere = TramosFactory.CrearTramo(
                this.calculo.Centro, 
                periodo.FechaInicio, 
                fechaInicio, 
                diasEmpresaNoTrabajados, 
                diasEmpresaNoTrabajados, 
                baseCCCalculoPeriodo, 
                baseCPCalculoPeriodo, 
                cuotaDESEM, 
                cuotaFOGASA, 
                cuotaFP, 
                TipoLiquidacionEnum.L00,
                TipoTramoEnum.EnfermedadEmpresa, 
                calculo.FechaInicioPeriodoDevengo, 
                calculo.FechaFinPeriodoDevengo,
                0,
                0,
                0,
                0,
                0,
                0,
                !this.variacion.EsPagoDirecto(this.calculo));

            // Links the new tramo to the current payroll before returning it.
            ere.WithSueldo(calculo.Nomina);

            return ere;
        }

        // ------------------------------------------------------------------------------------------------
        internal virtual Tramo CrearTramoPrestacionINSS(PeriodoCalculoNomina periodo, Tramo tramoEmpresa)
        {
            // Same whole-leave bases as the company tramo. They stay zero when no
            // ImporteVariacionIT was found.
            decimal baseCCVariacionPeriodo = 0;
            decimal baseCPVariacionPeriodo = 0;
            if (this.importeVariacionIT != null)
            {
                baseCCVariacionPeriodo = importeVariacionIT.BCCIncapacidadTemporal;
                baseCPVariacionPeriodo = importeVariacionIT.BCPIncapacidadTemporal;
            }

            var totalDiasBaja = this.variacion.NumDiasBajaCotizados(calculo);

            decimal diasINSSNoTrabajados = 0;

            if (this.importeVariacionIT != null && this.importeVariacionIT.ImportesPrestacionesYGarantias != null)
            {
                // Counts every INSS entry, at 60% and at 75%, with no date filter. So this single
                // tramo spans both INSS stages.
                diasINSSNoTrabajados = this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS).Count();
            }
            
            // Comprobar si los días no trabajados de INSS están dentro del periodo o son días previos
            if (diasINSSNoTrabajados == 0)
            {
                // A zero count means no INSS entries exist, and the method returns null. This
                // check also guarantees that importeVariacionIT and its list are non-null for the
                // next line.
                return null;
            }

            // The INSS tramo starts right after the company days. For example, with 12 company
            // entries and a period starting on the 1st, it starts on the 13th at the start of the
            // day.
            decimal diasEmpresaNoTrabajados = (decimal)this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa).Count();

            DateTime fechaInicioPeriodo = periodo.FechaInicio.AddDays((double)diasEmpresaNoTrabajados).StartOfDay();

            if (this.calculo.Nomina != null && this.calculo.Nomina.Tramos != null)
            {
                // When the payroll already holds a partially worked ERE tramo and some tramo with
                // partial type EnfermedadINSS, the INSS tramo covers the whole period. Its days
                // are then recounted from period start to period end.
                if (this.calculo.Nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado).Any())
                {
                    if (this.calculo.Nomina.Tramos.Where(x => x.TipoTramoParcial.HasValue && x.TipoTramoParcial.Value == TipoTramoEnum.EnfermedadINSS).Any())
                    {
                        fechaInicioPeriodo = periodo.FechaInicio;
                        diasINSSNoTrabajados = periodo.FechaInicio.TotalDays(periodo.FechaFin);
                    }
                }
            }

            if (this.calculo.EsCalculoCotizacionJornadasReales)
            {
                // The real-workday recount runs from the chosen start to the period end, so the
                // company days are skipped unless the partial-ERE case reset the start.
                diasINSSNoTrabajados = fechaInicioPeriodo.TotalDaysConJornadaRealPracticas(periodo.FechaFin, this.calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }

            if (this.calculo.DiasEreParcial > 0)
            {
                // Unlike the day count, both partial adjustments here are measured over the whole
                // period and not from the INSS start date.
                diasINSSNoTrabajados = this.calculo.GetDiasEreParcialTrabajado(diasINSSNoTrabajados, periodo.FechaInicio, periodo.FechaFin);
            }

            diasINSSNoTrabajados = this.calculo.GetDiasMatPatParcialNoTrabajado(diasINSSNoTrabajados, periodo.FechaInicio, periodo.FechaFin);

            // Prorated like the company tramo: the per-day whole-leave base times the INSS days,
            // with a zero leave total treated as 1.
            decimal baseCCCalculoPeriodo = (baseCCVariacionPeriodo / (totalDiasBaja == 0 ? 1 : totalDiasBaja)) * diasINSSNoTrabajados;
            decimal baseCPCalculoPeriodo = (baseCPVariacionPeriodo / (totalDiasBaja == 0 ? 1 : totalDiasBaja)) * diasINSSNoTrabajados;

            var tipoTramo = TipoTramoEnum.EnfermedadINSS;

            decimal? cuotaDESEM = null;
            decimal? cuotaFOGASA = null;
            decimal? cuotaFP = null;
            // Same cuota rules as the company tramo: the percentage tests, the artists exception,
            // and the rounded CP base or null.
            if (calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo || calculo.EsCalculoRegimenArtistas)
            {
                if (this.calculo.AplicaCotizacionDesempleo())
                {
                    cuotaDESEM = baseCPCalculoPeriodo.Redondear();
                }
            }
            if (calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo && this.calculo.AplicaCotizacionFondoGarantiaSocial())
            {
                cuotaFOGASA = baseCPCalculoPeriodo.Redondear();
            }
            if (calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo && this.calculo.AplicaCotizacionFormacionProfesional())
            {
                cuotaFP = baseCPCalculoPeriodo.Redondear();
            }

            var tablaEnfermedad = TramosFactory.CrearTramo(
                this.calculo.Centro, 
                fechaInicioPeriodo, 
                periodo.FechaFin, 
                diasINSSNoTrabajados, 
                diasINSSNoTrabajados, 
                baseCCCalculoPeriodo, 
                baseCPCalculoPeriodo, 
                cuotaDESEM, 
                cuotaFOGASA, 
                cuotaFP, 
                TipoLiquidacionEnum.L00,
                tipoTramo, 
                calculo.FechaInicioPeriodoDevengo, 
                calculo.FechaFinPeriodoDevengo,
                0,
                0,
                0,
                0,
                0,
                0,
                !this.variacion.EsPagoDirecto(this.calculo));

            // Unlike the separate 60% and 75% builders, this one stores the full 60% plus 75% INSS
            // amounts for the variation, summed and rounded without proration by days. It is zero
            // when no prestaciones results exist.
            tablaEnfermedad.PrestacionINSSEnfermedad = this.calculo.CalculoPrestacionesIT != null && this.calculo.CalculoPrestacionesIT.ImportesEnfermedadComun != null ? this.calculo.CalculoPrestacionesIT.ImportesEnfermedadComun.Where(x => x.Variacion.Id == variacion.Id).Sum(x => (x.IndemnizacionINSSNoCotizaEnAlta + x.IndemnizacionINSS75NoCotizaEnAlta)).Redondear() : 0;

            if (tablaEnfermedad != null)
            {
                tablaEnfermedad.WithSueldo(calculo.Nomina);
            }

            return tablaEnfermedad;
        }

        // ------------------------------------------------------------------------------------------------
        private void CalcularPrestacionINSSEnfermedad(Tramo tablaEnfermedad)
        {
            // Starts from the full 60% INSS amount of this variation, then scales it to the share
            // of those days that this tramo covers. It is only called from
            // CrearTramoPrestacionINSS60.
            tablaEnfermedad.PrestacionINSSEnfermedad = this.calculo.CalculoPrestacionesIT != null && this.calculo.CalculoPrestacionesIT.ImportesEnfermedadComun != null ? this.calculo.CalculoPrestacionesIT.ImportesEnfermedadComun.Where(x => x.Variacion.Id == variacion.Id).Sum(x => (x.IndemnizacionINSSNoCotizaEnAlta)).Redondear() : 0;
            if (tablaEnfermedad.PrestacionINSSEnfermedad > 0)
            {
                // With partial ERE the divisor is the INSS 60% day count adjusted over the whole
                // leave, from EvaluarInicioDeLaBaja to EvaluarFinDeLaBaja. The tramo's own days
                // are adjusted over the tramo dates.
                if (calculo.DiasEreParcial > 0)
                {
                    decimal diasAl60INSS = DiasAl60PorcientoINSS;
                    DateTime fechaInicial = variacion.EvaluarInicioDeLaBaja(calculo);
                    DateTime fechaFinal = variacion.EvaluarFinDeLaBaja(calculo);
                    diasAl60INSS = calculo.GetDiasEreParcialTrabajado(diasAl60INSS, fechaInicial, fechaFinal);
                    decimal diasINSS = tablaEnfermedad.FechaInicio.TotalDays(tablaEnfermedad.FechaFin);
                    diasINSS = calculo.GetDiasEreParcialTrabajado(diasINSS, tablaEnfermedad.FechaInicio, tablaEnfermedad.FechaFin);

                    if (diasAl60INSS > 0)
                    {
                        // For example, 300 over 5 INSS days with a tramo covering 3 days gives
                        // 180. When the adjusted divisor is zero the full amount is kept.
                        tablaEnfermedad.PrestacionINSSEnfermedad = (tablaEnfermedad.PrestacionINSSEnfermedad / diasAl60INSS * diasINSS).Safe().Redondear();
                    }
                }
                else
                {
                    // DiasAl60PorcientoINSS may return the variation's override instead of the
                    // count.
                    decimal diasAlINSS = DiasAl60PorcientoINSS;
                    // First and Last need at least one INSS 60% entry, or they throw.
                    // CrearTramoPrestacionINSS60 only calls this after counting some. The range
                    // runs from the earliest to the latest 60% entry date and feeds the
                    // maternity/paternity adjustment.
                    DateTime fechaInicial = this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 60).OrderBy(x => x.Fecha).First().Fecha;
                    DateTime fechaFinal = this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 60).OrderBy(x => x.Fecha).Last().Fecha;
                    diasAlINSS = calculo.GetDiasMatPatParcialNoTrabajado(diasAlINSS, fechaInicial, fechaFinal);
                    decimal diasINSS = tablaEnfermedad.FechaInicio.TotalDays(tablaEnfermedad.FechaFin);
                    diasINSS = calculo.GetDiasMatPatParcialNoTrabajado(diasINSS, tablaEnfermedad.FechaInicio, tablaEnfermedad.FechaFin);

                    if (diasAlINSS > 0)
                    {
                        tablaEnfermedad.PrestacionINSSEnfermedad = (tablaEnfermedad.PrestacionINSSEnfermedad / diasAlINSS * diasINSS).Safe().Redondear();
                    }
                }
            }
        }

        private void CalcularPrestacionINSSEnfermedad75(PeriodoCalculoNomina periodo, DateTime fechaInicio, Tramo tramo)
        {
            // Same proration as the 60% version, using the 75% amount and the 75% day count.
            tramo.PrestacionINSSEnfermedad = this.calculo.CalculoPrestacionesIT != null && this.calculo.CalculoPrestacionesIT.ImportesEnfermedadComun != null ? this.calculo.CalculoPrestacionesIT.ImportesEnfermedadComun.Where(x => x.Variacion.Id == variacion.Id).Sum(x => (x.IndemnizacionINSS75NoCotizaEnAlta)).Redondear() : 0;
            if (tramo.PrestacionINSSEnfermedad > 0)
            {
                // In the partial-ERE branch the tramo's days are measured from the fechaInicio
                // argument to the period end, not from the tramo's own dates.
                if (calculo.DiasEreParcial > 0)
                {
                    decimal diasAl75INSS = DiasAl75PorcientoINSS;
                    DateTime fechaInicial = variacion.EvaluarInicioDeLaBaja(calculo);
                    DateTime fechaFinal = variacion.EvaluarFinDeLaBaja(calculo);
                    diasAl75INSS = calculo.GetDiasEreParcialTrabajado(diasAl75INSS, fechaInicial, fechaFinal);
                    decimal diasINSS = fechaInicio.TotalDays(periodo.FechaFin);
                    diasINSS = calculo.GetDiasEreParcialTrabajado(diasINSS, fechaInicio, periodo.FechaFin);

                    if (diasAl75INSS > 0)
                    {
                        tramo.PrestacionINSSEnfermedad = (tramo.PrestacionINSSEnfermedad / diasAl75INSS * diasINSS).Safe().Redondear();
                    }
                }
                else
                {
                    // Without partial ERE, the divisor uses the first and last INSS 75% entry
                    // dates. First and Last throw if there are none, but
                    // CrearTramoPrestacionINSS75 only calls this after finding some.
                    decimal diasAlINSS = DiasAl75PorcientoINSS;
                    DateTime fechaInicial = this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75).OrderBy(x => x.Fecha).First().Fecha;
                    DateTime fechaFinal = this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75).OrderBy(x => x.Fecha).Last().Fecha;
                    diasAlINSS = calculo.GetDiasMatPatParcialNoTrabajado(diasAlINSS, fechaInicial, fechaFinal);
                    decimal diasINSS = tramo.FechaInicio.TotalDays(tramo.FechaFin);
                    diasINSS = calculo.GetDiasMatPatParcialNoTrabajado(diasINSS, tramo.FechaInicio, tramo.FechaFin);

                    if (diasAlINSS > 0)
                    {
                        // For example, 450 over 10 days at 75% with a tramo covering 4 days gives
                        // 180. When the divisor is zero, the full amount is kept.
                        tramo.PrestacionINSSEnfermedad = (tramo.PrestacionINSSEnfermedad / diasAlINSS * diasINSS).Safe().Redondear();
                    }
                }
            }
        }

        // ------------------------------------------------------------------------------------------------
        internal virtual Tramo CrearTramoPrestacionINSS75(PeriodoCalculoNomina periodo, Tramo tramoINSS)
        {
            // Same whole-leave bases as the other builders. They stay zero without an
            // ImporteVariacionIT.
            decimal baseCCVariacionPeriodo = 0;
            decimal baseCPVariacionPeriodo = 0;
            if (this.importeVariacionIT != null)
            {
                baseCCVariacionPeriodo = importeVariacionIT.BCCIncapacidadTemporal;
                baseCPVariacionPeriodo = importeVariacionIT.BCPIncapacidadTemporal;
            }

            var totalDiasBaja = this.variacion.NumDiasBajaCotizados(calculo);

            decimal diasINSS75NoTrabajados = 0;
            decimal diasINSS60NoTrabajados = 0;

            if (this.importeVariacionIT != null && this.importeVariacionIT.ImportesPrestacionesYGarantias != null)
            {
                // Both INSS counts are taken without a date filter. The 60% count only serves to
                // shift the start of the 75% stage.
                diasINSS75NoTrabajados = this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75).Count();
                diasINSS60NoTrabajados = this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 60).Count();
            }

            // Comprobar si los días no trabajados de INSS están dentro del periodo o son días previos
            if (diasINSS75NoTrabajados == 0)
            {
                // No 75% days means no tramo. Reaching the next line also guarantees that the
                // entry list is non-null.
                return null;
            }

            decimal diasEmpresasNoTrabajados = (decimal)this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa).Count();
            // The 75% stage starts after the company and INSS 60% days. For example, 15 company
            // plus 5 INSS 60% entries from the 1st gives a start on the 21st. It always ends at
            // the period end.
            DateTime fechaInicio = periodo.FechaInicio.AddDays((double)(diasEmpresasNoTrabajados + diasINSS60NoTrabajados)).StartOfDay();

            if (this.calculo.Nomina != null && this.calculo.Nomina.Tramos != null)
            {
                // In the partial-ERE case, with an existing EnfermedadINSS75 partial tramo, the
                // start is reset to the period start and the days are recounted over the whole
                // period.
                if (this.calculo.Nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado).Any())
                {
                    if (this.calculo.Nomina.Tramos.Where(x => x.TipoTramoParcial.HasValue && x.TipoTramoParcial.Value == TipoTramoEnum.EnfermedadINSS75).Any())
                    {
                        fechaInicio = periodo.FechaInicio;
                        diasINSS75NoTrabajados = fechaInicio.TotalDays(periodo.FechaFin);
                    }
                }
            }

            if (this.calculo.EsCalculoCotizacionJornadasReales)
            {
                diasINSS75NoTrabajados = fechaInicio.TotalDaysConJornadaRealPracticas(periodo.FechaFin, this.calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }

            if (this.calculo.DiasEreParcial > 0)
            {
                // Both partial adjustments here use the 75% tramo's own span, from its start to
                // the period end.
                diasINSS75NoTrabajados = this.calculo.GetDiasEreParcialTrabajado(diasINSS75NoTrabajados, fechaInicio, periodo.FechaFin);
            }

            diasINSS75NoTrabajados = this.calculo.GetDiasMatPatParcialNoTrabajado(diasINSS75NoTrabajados, fechaInicio, periodo.FechaFin);

            // The per-day whole-leave base times the 75% days, with a zero leave total treated as
            // 1.
            decimal baseCCCalculoPeriodo = (baseCCVariacionPeriodo / (totalDiasBaja == 0 ? 1 : totalDiasBaja)) * diasINSS75NoTrabajados;
            decimal baseCPCalculoPeriodo = (baseCPVariacionPeriodo / (totalDiasBaja == 0 ? 1 : totalDiasBaja)) * diasINSS75NoTrabajados;

            var tipoTramo = TipoTramoEnum.EnfermedadINSS75;

            decimal? cuotaDESEM = null;
            decimal? cuotaFOGASA = null;
            decimal? cuotaFP = null;
            // Same cuota rules as the other builders, applied to this tramo's prorated CP base.
            if (calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo || calculo.EsCalculoRegimenArtistas)
            {
                if (this.calculo.AplicaCotizacionDesempleo())
                {
                    cuotaDESEM = baseCPCalculoPeriodo.Redondear();
                }
            }
            if (calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo && this.calculo.AplicaCotizacionFondoGarantiaSocial())
            {
                cuotaFOGASA = baseCPCalculoPeriodo.Redondear();
            }
            if (calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo && this.calculo.AplicaCotizacionFormacionProfesional())
            {
                cuotaFP = baseCPCalculoPeriodo.Redondear();
            }

            var enfermedadINSS75 = TramosFactory.CrearTramo(
                this.calculo.Centro, 
                fechaInicio, 
                periodo.FechaFin, 
                diasINSS75NoTrabajados, 
                diasINSS75NoTrabajados, 
                baseCCCalculoPeriodo, 
                baseCPCalculoPeriodo, 
                cuotaDESEM, 
                cuotaFOGASA, 
                cuotaFP, 
                TipoLiquidacionEnum.L00,
                tipoTramo, 
                calculo.FechaInicioPeriodoDevengo, 
                calculo.FechaFinPeriodoDevengo,
                0,
                0,
                0,
                0,
                0,
                0,
                !this.variacion.EsPagoDirecto(this.calculo));

            // Fills in the prorated INSS 75% amount before WithSueldo links the tramo to the
            // payroll.
            CalcularPrestacionINSSEnfermedad75(periodo, fechaInicio, enfermedadINSS75);

            if (enfermedadINSS75 != null)
            {
                enfermedadINSS75.WithSueldo(calculo.Nomina);
            }

            return enfermedadINSS75;
        }

        // ------------------------------------------------------------------------------------------------
        internal virtual Tramo CrearTramoPrestacionINSS60(PeriodoCalculoNomina periodo, Tramo tramoEmpresa)
        {
            // Same whole-leave bases as the other builders. They stay zero without an
            // ImporteVariacionIT.
            decimal baseCCVariacionPeriodo = 0;
            decimal baseCPVariacionPeriodo = 0;
            if (this.importeVariacionIT != null)
            {
                baseCCVariacionPeriodo = importeVariacionIT.BCCIncapacidadTemporal;
                baseCPVariacionPeriodo = importeVariacionIT.BCPIncapacidadTemporal;
            }

            var totalDiasBaja = this.variacion.NumDiasBajaCotizados(calculo);

            decimal diasINSSNoTrabajados = 0;

            if (this.importeVariacionIT != null && this.importeVariacionIT.ImportesPrestacionesYGarantias != null)
            {
                // Unlike CrearTramoPrestacionINSS, only 60% INSS entries are counted, so this
                // tramo covers just the first INSS stage.
                diasINSSNoTrabajados = this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 60).Count();
            }

            // Comprobar si los días no trabajados de INSS están dentro del periodo o son días previos
            if (diasINSSNoTrabajados == 0)
            {
                return null;
            }

            decimal diasEmpresasNoTrabajados = (decimal)this.importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa).Count();
            // The stage starts after all company entries and lasts one day per 60% entry. For
            // example, from the 13th, 5 days end on the 17th at the end of the day.
            DateTime fechaInicio = periodo.FechaInicio.AddDays((double)diasEmpresasNoTrabajados).StartOfDay();
            DateTime fechaFin = fechaInicio.AddDays((int)diasINSSNoTrabajados - 1).EndOfDay();

            // Clamped to the period. For example, with a period ending on the 15th the tramo runs
            // from the 13th to the 15th, and the days are recounted with TotalDays.
            if (fechaFin > periodo.FechaFin)
            {
                fechaFin = periodo.FechaFin;
                diasINSSNoTrabajados = fechaInicio.TotalDays(fechaFin);
            }

            if (this.calculo.Nomina != null && this.calculo.Nomina.Tramos != null)
            {
                // Here a partially worked maternity tramo also triggers the reset. The start
                // becomes the period start and the days are recounted up to the period end.
                if (this.calculo.Nomina.Tramos.Where(x => x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado || x.TipoTramo == TipoTramoEnum.MaternidadParcial_Trabajado).Any())
                {
                    if (this.calculo.Nomina.Tramos.Where(x => x.TipoTramoParcial.HasValue && x.TipoTramoParcial.Value == TipoTramoEnum.EnfermedadINSS).Any())
                    {
                        fechaInicio = periodo.FechaInicio;
                        diasINSSNoTrabajados = fechaInicio.TotalDays(periodo.FechaFin);
                    }
                }
            }

            // The real-workday recount and both partial adjustments use fechaFin, the possibly
            // clamped end, rather than the period end.
            if (this.calculo.EsCalculoCotizacionJornadasReales)
            {
                diasINSSNoTrabajados = fechaInicio.TotalDaysConJornadaRealPracticas(fechaFin, this.calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }

            if (this.calculo.DiasEreParcial > 0)
            {
                diasINSSNoTrabajados = this.calculo.GetDiasEreParcialTrabajado(diasINSSNoTrabajados, fechaInicio, fechaFin);
            }

            diasINSSNoTrabajados = this.calculo.GetDiasMatPatParcialNoTrabajado(diasINSSNoTrabajados, fechaInicio, fechaFin);

            // The per-day whole-leave base times the INSS 60% days, with a zero leave total
            // treated as 1.
            decimal baseCCCalculoPeriodo = (baseCCVariacionPeriodo / (totalDiasBaja == 0 ? 1 : totalDiasBaja)) * diasINSSNoTrabajados;
            decimal baseCPCalculoPeriodo = (baseCPVariacionPeriodo / (totalDiasBaja == 0 ? 1 : totalDiasBaja)) * diasINSSNoTrabajados;

            // This tramo is typed EnfermedadINSS, the same as the combined tramo from
            // CrearTramoPrestacionINSS. It is not given a separate 60% type.
            var tipoTramo = TipoTramoEnum.EnfermedadINSS;

            decimal? cuotaDESEM = null;
            decimal? cuotaFOGASA = null;
            decimal? cuotaFP = null;
            // Same cuota rules as the other builders, applied to this tramo's prorated CP base.
            if (calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo || calculo.EsCalculoRegimenArtistas)
            {
                if (this.calculo.AplicaCotizacionDesempleo())
                {
                    cuotaDESEM = baseCPCalculoPeriodo.Redondear();
                }
            }
            if (calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo && this.calculo.AplicaCotizacionFondoGarantiaSocial())
            {
                cuotaFOGASA = baseCPCalculoPeriodo.Redondear();
            }
            if (calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo && this.calculo.AplicaCotizacionFormacionProfesional())
            {
                cuotaFP = baseCPCalculoPeriodo.Redondear();
            }

            var tablaEnfermedad = TramosFactory.CrearTramo(
                this.calculo.Centro, 
                fechaInicio, 
                fechaFin, 
                diasINSSNoTrabajados, 
                diasINSSNoTrabajados, 
                baseCCCalculoPeriodo, 
                baseCPCalculoPeriodo, 
                cuotaDESEM, 
                cuotaFOGASA, 
                cuotaFP, 
                TipoLiquidacionEnum.L00,
                tipoTramo, 
                calculo.FechaInicioPeriodoDevengo, 
                calculo.FechaFinPeriodoDevengo,
                0,
                0,
                0,
                0,
                0,
                0,
                !this.variacion.EsPagoDirecto(this.calculo));

            // Fills in the prorated INSS 60% amount from this tramo's dates before WithSueldo
            // links it to the payroll.
            CalcularPrestacionINSSEnfermedad(tablaEnfermedad);

            if (tablaEnfermedad != null)
            {
                tablaEnfermedad.WithSueldo(calculo.Nomina);
            }

            return tablaEnfermedad;
        }

        // ------------------------------------------------------------------------------------------------
        internal override ImportePrestacionOGarantia PrestacionEmpresa(decimal diaIt)
        {
            // Computes its thresholds inline instead of calling GetDiasAl0 and GetDiasAl60Empresa,
            // so overriding those methods does not change this result. Without overrides, days up
            // to 3 are at 0%, and the 60% stage ends at day 15, or day 8 in the household-employee
            // regime.
            var dias_0 = this.variacion.NumDiasAlCeroPorciento != null ? this.variacion.NumDiasAlCeroPorciento.Value : 3;
            var dias_60 = this.variacion.NumDiasAl60PorcientoEmpresa != null ? this.variacion.NumDiasAl60PorcientoEmpresa + dias_0 : (this.calculo.EsCalculoRegimenEmpleadosHogar ? dias_0 + 5 : dias_0 + 12);

            // Any day up to the 0% threshold, zero and negative included, yields an entry with BRD
            // and no amount at 0%.
            if (diaIt <= dias_0)
            {
                return NominasFactory.CrearImportePrestacionOGarantia(diaIt, BRD, 0, 0, TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa, this.variacion.NoCotizaDiasBaja(this.calculo));
            }

            // Past the company stage the company pays nothing, and null tells the caller there is
            // no company entry for that day.
            if (diaIt > dias_60)
            {
                return null;
            }

            // For example, with a BRD of 100, day 4 through day 15 each yield 60 at 60%.
            var importeIT = BRD * 0.6m;
            return NominasFactory.CrearImportePrestacionOGarantia(diaIt, BRD, importeIT, 60, TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa, this.variacion.NoCotizaDiasBaja(this.calculo));
        }

        // ------------------------------------------------------------------------------------------------
        internal override ImportePrestacionOGarantia IndemnizacionINSS(decimal diaIt)
        {
            // The thresholds build on each other: 3, then 3 + 12 = 15, then 15 + 5 = 20 without
            // overrides. So days 16 to 20 are INSS at 60% and day 21 onward at 75%.
            var diasAl0 = GetDiasAl0();
            var diasAl60Empresa = GetDiasAl60Empresa(diasAl0);
            var diasAl60INSS = GetDiasAl60INSS(diasAl60Empresa);

            // Days still covered by the 0% or company stages get no INSS entry.
            if (diaIt <= diasAl60Empresa)
            {
                return null;
            }

            if (diaIt > diasAl60INSS)
            {
                var importeIT = BRD * 0.75m;
                // Unlike company entries, INSS entries also carry the flag when the variation is
                // paid directly.
                return NominasFactory.CrearImportePrestacionOGarantia(diaIt, BRD, importeIT, 75, TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS, this.variacion.NoCotizaDiasBaja(calculo) || variacion.EsPagoDirecto(calculo));
            }

            var importeIT60 = BRD * 0.6m;            
            return NominasFactory.CrearImportePrestacionOGarantia(diaIt, BRD, importeIT60, 60, TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS, this.variacion.NoCotizaDiasBaja(calculo) || variacion.EsPagoDirecto(calculo));
        }

        // ------------------------------------------------------------------------------------------------
        internal virtual int GetDiasAl0()
        {
            // A non-null NumDiasAlCeroPorciento on the variation replaces the default of 3, and a
            // value of 0 is kept as 0.
            return this.variacion.NumDiasAlCeroPorciento != null ? this.variacion.NumDiasAlCeroPorciento.Value : 3;
        }

        // ------------------------------------------------------------------------------------------------
        internal virtual int GetDiasAl60Empresa(int diasAl0)
        {
            // Returns a cumulative day number, not a length. For example, an override of 10 after
            // 3 zero-percent days gives 13. Without an override it gives 15, or 8 for household
            // employees.
            return this.variacion.NumDiasAl60PorcientoEmpresa != null ? this.variacion.NumDiasAl60PorcientoEmpresa.Value + diasAl0 : (this.calculo.EsCalculoRegimenEmpleadosHogar ? diasAl0 + 5 : diasAl0 + 12);
        }

        // ------------------------------------------------------------------------------------------------
        internal virtual int GetDiasAl60INSS(int diasAl60Empresa)
        {
            // Also cumulative: the INSS 60% length is added to the end of the company stage. For
            // example, 15 + 5 = 20. Every later day is at 75%.
            return this.variacion.NumDiasAl60PorcientoINSS != null ? this.variacion.NumDiasAl60PorcientoINSS.Value + diasAl60Empresa : diasAl60Empresa + 5;
        }
    }
}
