/*
 * Computes, for one IT variation in a payroll calculation, a day-by-day list of company benefits,
 * INSS compensations and guarantee amounts, then the leave days, the CC and CP regulatory bases
 * and an adjusted guarantee, and passes all of it to NominasFactory.CrearImporteVariacionIT.
 * Calcular is the entry point: it fills the shared list through
 * CalcularImportePrestacionesYGarantias, using the percentage table and guarantee that subclasses
 * supply through ObtenerTabla and ObtenerGarantiaIT. The protected totals then read that list, and
 * manual amounts stored on the variation take priority over it. ImportesCalculados,
 * IsCalculoAtraso and the list persist on the instance, so a repeated Calcular reuses the first
 * list unless backlog bases force a rebuild. CalcularDiasADescontar separately works out how many
 * leave days an extra pay loses.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    /// <summary>
    /// Each instance is bound to one variation and keeps its computed list between calls, so it
    /// must not be shared between different calculations that expect a fresh list.
    /// </summary>
    internal abstract class ImportePeriodoITBaseCalculator
    {
        /// <summary>
        /// Assigned once in the constructor and read by nearly every member. There is no null
        /// check, so a null variation only surfaces on the first property access.
        /// </summary>
        private VariacionPeriodoIT variacion;

        /// <summary>
        /// Set to true at the end of CalcularImportePrestacionesYGarantias, even when no entry was
        /// added. It is set back to false only when Calcular receives a positive backlog base.
        /// </summary>
        public bool ImportesCalculados
        {
            get;
            private set;
        }

        /// <summary>
        /// A manual ImporteGarantiaITEmpresa wins even in a backlog calculation, unlike the benefit
        /// totals below, which ignore their overrides when IsCalculoAtraso is set. Otherwise the
        /// total is the sum of the Garantia entries, or zero when the list was never created.
        /// </summary>
        protected decimal Totalgarantia
        {
            get
            {
                if (this.variacion.ImporteGarantiaITEmpresa.HasValue)
                {
                    return this.variacion.ImporteGarantiaITEmpresa.Value;
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.Garantia).Sum(x => x.Importe);
            }
        }

        /// <summary>
        /// Counts the Garantia entries, one per guaranteed day added in the guarantee loop. It
        /// ignores the manual guarantee override, so it can be zero while Totalgarantia is not.
        /// </summary>
        protected int DiasTotalGarantia
        {
            get
            {
                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return 0;
                }

                return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.Garantia).Count();
            }
        }

        /// <summary>
        /// The manual company amount applies only outside backlog calculations. In a backlog
        /// calculation the total is rebuilt from the list computed with the backlog bases.
        /// </summary>
        protected decimal PrestacionEmpresa
        {
            get
            {
                if (this.variacion.ImporteIndemnizacionEmpresa.HasValue && !IsCalculoAtraso)
                {
                    return this.variacion.ImporteIndemnizacionEmpresa.Value;
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa).Sum(x => x.Importe);
            }
        }

        protected decimal PrestacionEmpresaNoCotizaEnAlta
        {
            get
            {
                if (this.variacion.ImporteIndemnizacionEmpresa.HasValue && !IsCalculoAtraso)
                {
                    return this.variacion.ImporteIndemnizacionEmpresa.Value;
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa && !x.CotizaEnAlta).Sum(x => x.Importe);
            }
        }

        /// <summary>
        /// This is the counterpart of PrestacionEmpresaNoCotizaEnAlta, and it keeps only the
        /// entries whose CotizaEnAlta flag is true.
        /// </summary>
        protected decimal PrestacionEmpresaCotizaEnAlta
        {
            get
            {
                if (this.variacion.ImporteIndemnizacionEmpresa.HasValue && !IsCalculoAtraso)
                {
                    return this.variacion.ImporteIndemnizacionEmpresa.Value;
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa && x.CotizaEnAlta).Sum(x => x.Importe);
            }
        }

        /// <summary>
        /// For the four situation types tested below, only 60% INSS entries count here, because
        /// their 75% entries are reported by Indemnizacion75. For example, a common illness with
        /// ten days at 60% worth 30 each and five days at 75% worth 37.5 gives 300 here and 187.5
        /// in Indemnizacion75. Any other type sums all its INSS entries.
        /// </summary>
        protected decimal Indemnizacion
        {
            get
            {
                if (this.variacion.ImporteIndemnizacionINSS.HasValue && !IsCalculoAtraso)
                {
                    return this.variacion.ImporteIndemnizacionINSS.Safe();
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                // The same four-type test appears in all six INSS properties. Changing the list in
                // only one of them would let the 60% and 75% totals count an entry twice or drop
                // it.
                if (this.variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
                {
                    return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 60).Sum(x => x.Importe);
                }

                return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS).Sum(x => x.Importe);
            }
        }

        /// <summary>
        /// Applies the same 60% rule as Indemnizacion, restricted to entries whose CotizaEnAlta
        /// flag is false. A manual override is returned whole.
        /// </summary>
        protected decimal IndemnizacionNoCotizaEnAlta
        {
            get
            {
                if (this.variacion.ImporteIndemnizacionINSS.HasValue && !IsCalculoAtraso)
                {
                    return this.variacion.ImporteIndemnizacionINSS.Safe();
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                if (this.variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
                {
                    return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 60 && !x.CotizaEnAlta).Sum(x => x.Importe);
                }

                return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && !x.CotizaEnAlta).Sum(x => x.Importe);
            }
        }

        /// <summary>
        /// Applies the same 60% rule as Indemnizacion, restricted to entries whose CotizaEnAlta
        /// flag is true. A manual override is returned whole.
        /// </summary>
        protected decimal IndemnizacionCotizaEnAlta
        {
            get
            {
                if (this.variacion.ImporteIndemnizacionINSS.HasValue && !IsCalculoAtraso)
                {
                    return this.variacion.ImporteIndemnizacionINSS.Safe();
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                if (this.variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
                {
                    return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 60 && x.CotizaEnAlta).Sum(x => x.Importe);
                }

                return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.CotizaEnAlta).Sum(x => x.Importe);
            }
        }

        /// <summary>
        /// The 75% INSS total exists only for the four situation types. For other types it is zero
        /// unless a manual 75% override is set and this is not a backlog calculation.
        /// </summary>
        protected decimal Indemnizacion75
        {
            get
            {
                if (this.variacion.ImporteIndemnizacionINSS75.HasValue && !IsCalculoAtraso)
                {
                    return this.variacion.ImporteIndemnizacionINSS75.Safe();
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                if (this.variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
                {
                    return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75).Sum(x => x.Importe);
                }

                // For other situation types every INSS entry is already counted by Indemnizacion,
                // whatever its percentage.
                return decimal.Zero;
            }
        }

        protected decimal Indemnizacion75NoCotizaEnAlta
        {
            get
            {
                if (this.variacion.ImporteIndemnizacionINSS75.HasValue && !IsCalculoAtraso)
                {
                    return this.variacion.ImporteIndemnizacionINSS75.Safe();
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                if (this.variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
                {
                    return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75 && !x.CotizaEnAlta).Sum(x => x.Importe);
                }

                return decimal.Zero;
            }
        }

        protected decimal Indemnizacion75CotizaEnAlta
        {
            get
            {
                if (this.variacion.ImporteIndemnizacionINSS75.HasValue && !IsCalculoAtraso)
                {
                    return this.variacion.ImporteIndemnizacionINSS75.Safe();
                }

                if (this.ImportesPrestacionesYGarantias == null)
                {
                    return decimal.Zero;
                }

                if (this.variacion.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || variacion.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
                {
                    return this.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75 && x.CotizaEnAlta).Sum(x => x.Importe);
                }

                return decimal.Zero;
            }
        }

        /// <summary>
        /// Stays null until the first entry is added, and every total treats null as zero. Benefit
        /// entries are appended first and guarantee entries after them. The guarantee pass reads
        /// the benefit entries back by day number.
        /// </summary>
        private List<ImportePrestacionOGarantia> ImportesPrestacionesYGarantias
        {
            get;
            set;
        }

        /// <summary>
        /// Accumulates each day's gross amount to guarantee, before that day's benefits are
        /// subtracted, during the guarantee loop.
        /// </summary>
        private decimal TotalBrutoAGarantizar
        {
            get;
            set;
        }

        /// <summary>
        /// Becomes true once Calcular receives a positive backlog base and is never set back to
        /// false here. Later calls on the same instance therefore keep ignoring the manual benefit
        /// overrides.
        /// </summary>
        public bool IsCalculoAtraso
        {
            get;
            private set;
        }

        internal ImportePeriodoITBaseCalculator(VariacionPeriodoIT variacion)
        {
            this.variacion = variacion;
        }

        /// <summary>
        /// Builds the list if needed, derives the cotizados and natural leave days, computes the CC
        /// and CP daily bases and their caps, adjusts the guarantee from simulated payrolls when
        /// configured, and returns the factory result. The optional bases carry backlog values. A
        /// null, zero or negative base counts as no backlog.
        /// </summary>
        public ImporteVariacionIT Calcular(CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null, decimal? baseRegDiariaAtrasoCP = null)
        {
            decimal diferenciaGarantia;
            // A positive backlog base on either side discards the cached list, so the list is
            // rebuilt from a table obtained with those bases.
            if ((baseRegDiariaAtrasoCC.HasValue && baseRegDiariaAtrasoCC.Value > decimal.Zero) || (baseRegDiariaAtrasoCP.HasValue && baseRegDiariaAtrasoCP.Value > decimal.Zero))
            {
                this.ImportesCalculados = false;
                this.ImportesPrestacionesYGarantias = null;
                this.IsCalculoAtraso = true;
            }

            // On a repeated call without backlog bases the list from the first call is reused, and
            // ObtenerTabla and ObtenerGarantiaIT are not consulted for it.
            if (!this.ImportesCalculados)
            {
                TablaPorcentajesIT tablaPorcentajes = this.ObtenerTabla(calculo, baseRegDiariaAtrasoCC, baseRegDiariaAtrasoCP);
                GarantiaIT garantiaIt = this.ObtenerGarantiaIT(calculo);
                this.CalcularImportePrestacionesYGarantias(garantiaIt, tablaPorcentajes, calculo);
            }

            // Cotizados days drive the base caps and the factory call. Natural days are reduced
            // next for partial IT and partial ERE or maternity/paternity.
            decimal diasBaja = this.variacion.NumDiasBajaCotizados(calculo);
            decimal diasBajaNatural = this.variacion.NumDiasBajaNatural(calculo);

            // Partial IT scales the natural days by its percentage: 20 natural days at 50% become
            // 10, rounded by Redondear.
            if (this.variacion.PorcentajeITParcial > decimal.Zero)
            {
                diasBajaNatural = (diasBajaNatural * (this.variacion.PorcentajeITParcial / 100)).Redondear();
            }

            // The ERE and maternity/paternity adjustments run when the period has partial ERE days
            // or the IT is not partial. They use the calculation period linked to this variation
            // as a partial segment. When no such period exists, the days stay as they are.
            if (calculo.DiasEreParcial > decimal.Zero || variacion.PorcentajeITParcial == decimal.Zero)
            {
                var periodoCalculo = calculo.PeriodosCalculo.FirstOrDefault(x => x.VariacionTramoParcial == variacion);

                if (periodoCalculo != null)
                {
                    diasBajaNatural = calculo.GetDiasEreParcialTrabajado(diasBajaNatural, periodoCalculo.FechaInicio, periodoCalculo.FechaFin);
                    diasBajaNatural = calculo.GetDiasMatPatParcialNoTrabajado(diasBajaNatural, periodoCalculo.FechaInicio, periodoCalculo.FechaFin);
                }
            }

            decimal baseRegDiariaCC = 0;
            decimal baseRegiDiariaCCMax = 0;
            // With a backlog CC base the base is used as given and the cap is simply base times
            // cotizados days, for example 40 × 15 = 600, with no adjustment or normalisation.
            if (baseRegDiariaAtrasoCC.HasValue && baseRegDiariaAtrasoCC.Value > 0)
            {
                baseRegDiariaCC = baseRegDiariaAtrasoCC.Value;
                baseRegiDiariaCCMax = baseRegDiariaCC * diasBaja;
            }
            else
            {
                // Base precedence: the calculation's BRDCC, replaced by the variation's illness
                // base when set. A zero result falls back to the simulated base, and AjusteBRDCC
                // then clamps it for daily calculations.
                baseRegDiariaCC = calculo.BRDCC(this.variacion);

                if (this.variacion.BaseRegDiariaDeEnfermedad.HasValue)
                {
                    baseRegDiariaCC = this.variacion.BaseRegDiariaDeEnfermedad.Value;
                }

                if (baseRegDiariaCC == decimal.Zero)
                {
                    baseRegDiariaCC = calculo.BRDCCSimulada;
                }

                baseRegDiariaCC = this.AjusteBRDCC(calculo, baseRegDiariaCC, diasBaja);
                // The cap is the daily base times cotizados days unless the variation carries its
                // own CC contribution base. Either value then goes through
                // NormalizarBCCIncidencia.
                baseRegiDiariaCCMax = baseRegDiariaCC * diasBaja;

                if (variacion.BaseCotizacionContingenciasComunes.HasValue)
                {
                    baseRegiDiariaCCMax = variacion.BaseCotizacionContingenciasComunes.Value;
                }

                baseRegiDiariaCCMax = calculo.NormalizarBCCIncidencia(baseRegiDiariaCCMax, diasBaja);
            }

            decimal baseRegDiariaCP = 0;
            decimal baseRegiDiariaCPMax = 0;
            if (baseRegDiariaAtrasoCP.HasValue && baseRegDiariaAtrasoCP.Value > 0)
            {
                // A backlog CP base is used directly, with the cap set to base times cotizados
                // days, as on the CC side.
                baseRegDiariaCP = baseRegDiariaAtrasoCP.Value;
                baseRegiDiariaCPMax = baseRegDiariaCP * diasBaja;
            }
            else
            {
                // When the variation has a work-accident base, it replaces BRDCP and gets the
                // average overtime base added from payrolls before the leave start; 12 is passed
                // as the count to look back. Without that base, no overtime average is added.
                baseRegDiariaCP = calculo.BRDCP(this.variacion);
                if (variacion.BaseRegDiariaDeAccidenteTrabajo.HasValue)
                {
                    baseRegDiariaCP = variacion.BaseRegDiariaDeAccidenteTrabajo.Value;

                    IEnumerable<Nomina> nominasAnteriores = calculo.ObtenerNominasAnterioresAlInicioDeLaBaja(this.variacion, 12);

                    baseRegDiariaCP += calculo.PromedioBasesHorasExtra(nominasAnteriores, this.variacion);
                }

                // As for CC, a zero base falls back to the simulated CP base before the
                // daily-calculation clamp.
                if (baseRegDiariaCP == decimal.Zero)
                {
                    baseRegDiariaCP = calculo.BRDCPSimulada;
                }

                baseRegDiariaCP = this.AjusteBRDCP(calculo, baseRegDiariaCP, diasBaja);
                baseRegiDiariaCPMax = baseRegDiariaCP * diasBaja;

                // The variation's own CP contribution base replaces the computed cap before
                // NormalizarBCPIncidencia.
                if (variacion.BaseCotizacioncontingenciasGenerales.HasValue)
                {
                    baseRegiDiariaCPMax = variacion.BaseCotizacioncontingenciasGenerales.Value;
                }

                baseRegiDiariaCPMax = calculo.NormalizarBCPIncidencia(baseRegiDiariaCPMax, diasBaja);
            }

            // The starting guarantee is Totalgarantia, the manual amount or the sum of the
            // Garantia entries. The adjustments below only move it from there.
            decimal garantiaImporte = Totalgarantia;
            diferenciaGarantia = 0;

            // The simulated-payroll adjustments run only when there is no manual guarantee, a
            // guarantee configuration exists, the configuration is of the gross-payroll type or
            // the gross/net particularity applies, and this calculation is not itself a
            // simulation. ObtenerGarantiaIT is called again on each test.
            if (!variacion.ImporteGarantiaITEmpresa.HasValue && ObtenerGarantiaIT(calculo) != null)
            {
                if (ObtenerGarantiaIT(calculo).TipoImporte.HasValue && ObtenerGarantiaIT(calculo).TipoImporte.Value == TipoImporte.ImporteBrutoNomina || calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
                {
                    if (!calculo.SimulacionCalculo)
                    {
                        decimal totalDevengosNominaSimuladaSinVariaciones = 0;

                        // A cached simulated payroll is reused. Otherwise one is computed and only
                        // its TotalDevengos is read from the returned calculation.
                        if (calculo.NominaSimuladaSinVariaciones == null)
                        {
                            var calculoSimuladoSinVariaciones = calculo.CalcularNominaSimuladaSinVariaciones(calculo, true, true);

                            totalDevengosNominaSimuladaSinVariaciones = calculoSimuladoSinVariaciones.Nomina.TotalDevengos;
                        }
                        else
                        {
                            totalDevengosNominaSimuladaSinVariaciones = calculo.NominaSimuladaSinVariaciones.Nomina.TotalDevengos;
                        }

                        decimal totalDevengosNominaSimuladaConVariaciones = 0;
                        if (calculo.NominaSimuladaConVariaciones == null)
                        {
                            var calculoSimuladoConVariaciones = calculo.CalcularNominaSimuladaConVariaciones(calculo, true, true);

                            totalDevengosNominaSimuladaConVariaciones = calculoSimuladoConVariaciones.Nomina.TotalDevengos;
                        }
                        else
                        {
                            totalDevengosNominaSimuladaConVariaciones = calculo.NominaSimuladaConVariaciones.Nomina.TotalDevengos;
                        }

                        if (ObtenerGarantiaIT(calculo).TipoImporte != null)
                        {
                            if (ObtenerGarantiaIT(calculo).TipoImporte.Value == TipoImporte.ImporteBrutoNomina)
                            {
                                if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
                                {
                                    // When any salary concept is paid net (ND, NH or NM), the
                                    // guarantee is capped at a net target. For example, 3100
                                    // devengos minus 100 distributed extra pay over 30 days gives
                                    // 100 a day. Ten guaranteed days give 1000, less 600 of
                                    // benefits leaves 400, and a 15% IRPF leaves 340. A guarantee
                                    // above 340 becomes 340, and a negative one becomes zero.
                                    if(calculo.ConceptosSalariales.Any(x=> x.BrutoNetoTrabajador.HasValue && (x.BrutoNetoTrabajador == BrutoNetoTrabajador.ND || x.BrutoNetoTrabajador == BrutoNetoTrabajador.NH || x.BrutoNetoTrabajador == BrutoNetoTrabajador.NM))){
                                        var totalNominaSinVariacionesSinPagasDistribuidas = (totalDevengosNominaSimuladaSinVariaciones - calculo.NominaSimuladaSinVariaciones.ImportePagasDistribuidas)/calculo.DiasMes;
                                        var totalBrutoAGarantizar = ((totalNominaSinVariacionesSinPagasDistribuidas * DiasTotalGarantia) - (PrestacionEmpresa + Indemnizacion + Indemnizacion75)).Redondear();

                                        totalBrutoAGarantizar -= (totalBrutoAGarantizar * calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100).Redondear();

                                        if (garantiaImporte > totalBrutoAGarantizar)
                                        {
                                            garantiaImporte = totalBrutoAGarantizar;
                                        }
                                        if (garantiaImporte < decimal.Zero)
                                        {
                                            garantiaImporte = decimal.Zero;
                                        }
                                    } else {
                                        // Difference between the gross of the payroll simulated
                                        // without the leave and with it. Positive means the leave
                                        // lowered the gross.
                                        diferenciaGarantia = totalDevengosNominaSimuladaSinVariaciones - totalDevengosNominaSimuladaConVariaciones;
                                        if (diferenciaGarantia > 0 && garantiaImporte > 0)
                                        {
                                            garantiaImporte += garantiaImporte - diferenciaGarantia;
                                        } else {
                                            garantiaImporte += diferenciaGarantia;
                                        }
                                        
                                        if (garantiaImporte < decimal.Zero)
                                        {
                                            garantiaImporte = decimal.Zero;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without the particularity, an excess of the with-leave gross
                                    // over the without-leave gross is shared among the simulated
                                    // benefits that carry a guarantee. For example, 3300 against
                                    // 3000 with three such benefits gives 100. If a simulated
                                    // concept earns exactly 100, the guarantee is kept; otherwise
                                    // 100 is taken off the rounded guarantee.
                                    if (totalDevengosNominaSimuladaConVariaciones > totalDevengosNominaSimuladaSinVariaciones)
                                    {
                                        // Starts at 1 when there is no cached with-variations
                                        // simulation, and a count of zero is also treated as 1, so
                                        // the division below never divides by zero.
                                        int countPrestaciones = 1;

                                        if (calculo.NominaSimuladaConVariaciones != null)
                                        {
                                            countPrestaciones = calculo.NominaSimuladaConVariaciones.CalculoPrestacionesIT.ImportePrestaciones.Count(x => x.Garantia > 0);
                                        }

                                        diferenciaGarantia = (totalDevengosNominaSimuladaConVariaciones - totalDevengosNominaSimuladaSinVariaciones) / (countPrestaciones == 0 ? 1 : countPrestaciones);
                                        
                                        if (diferenciaGarantia > decimal.Zero && calculo.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.Any(x => x.Devengo == diferenciaGarantia))
                                        {
                                            diferenciaGarantia = 0;
                                        }
                                        else
                                        {
                                            garantiaImporte = garantiaImporte.Redondear() - diferenciaGarantia;
                                            diferenciaGarantia = 0;
                                        }
                                    }
                                    // The reduction may take the guarantee below zero, so it is
                                    // floored here.
                                    if (garantiaImporte < decimal.Zero)
                                    {
                                        garantiaImporte = decimal.Zero;
                                    }
                                }
                            }
                        }

                        // This block runs after the adjustments above, so a worker under the
                        // particularity can have the guarantee changed twice in the same call.
                        if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
                        {
                            //Ajustar importe de las garantias cuando el trabajador cobra importe Neto
                            if(calculo.ConceptosSalariales.Any(x=> x.BrutoNetoTrabajador.HasValue && (x.BrutoNetoTrabajador == BrutoNetoTrabajador.ND || x.BrutoNetoTrabajador == BrutoNetoTrabajador.NH || x.BrutoNetoTrabajador == BrutoNetoTrabajador.NM))){
                                //Calculamos la diferencia entre el liquido percibido con garantizar complemento neto y el sin IT o vacaciones para calcular la garantia 
                                if (calculo.NominaSimuladaConVariaciones.Nomina.LiquidoPercibir > calculo.NominaSimuladaSinVariaciones.Nomina.LiquidoPercibir)
                                {
                                    decimal diferenciaLP = calculo.NominaSimuladaConVariaciones.Nomina.LiquidoPercibir - calculo.NominaSimuladaSinVariaciones.Nomina.LiquidoPercibir;
                                    // The liquid gap is grossed up by the IRPF rate: a gap of 85
                                    // at 15% becomes 85 / 0.85 = 100. Redondear applies to the
                                    // rate fraction, not to the quotient.
                                    diferenciaGarantia = diferenciaLP / (1 - (calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100).Redondear());
                                    garantiaImporte = (garantiaImporte - diferenciaGarantia).Redondear();
                                }
                                else if (calculo.NominaSimuladaConVariaciones.Nomina.LiquidoPercibir < calculo.NominaSimuladaSinVariaciones.Nomina.LiquidoPercibir)
                                {
                                    // When the with-leave liquid falls short, the grossed-up gap
                                    // is added instead, and the cached simulated payroll is then
                                    // rewritten with the new guarantee.
                                    decimal diferenciaLP = calculo.NominaSimuladaSinVariaciones.Nomina.LiquidoPercibir - calculo.NominaSimuladaConVariaciones.Nomina.LiquidoPercibir;
                                    diferenciaGarantia = diferenciaLP / (1 - (calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100).Redondear());
                                    garantiaImporte = (garantiaImporte + diferenciaGarantia).Redondear();
                                    // Also changes NominaSimuladaConVariaciones in place, so
                                    // anything reading that cached payroll afterwards sees the
                                    // rewritten guarantee and IRPF.
                                    garantiaImporte = AjusteImporteGarantiaNeto(calculo, garantiaImporte);
                                }
                            }

                            //Ajustar importe de las garantias cuando el trabajador cobra importe Bruto
                            if (calculo.ConceptosSalariales.Any(x => x.BrutoNetoTrabajador.HasValue && (x.BrutoNetoTrabajador == BrutoNetoTrabajador.BD || x.BrutoNetoTrabajador == BrutoNetoTrabajador.BH || x.BrutoNetoTrabajador == BrutoNetoTrabajador.BM)))
                            {
                                // For gross-paid concepts (BD, BH, BM) the gross gap is applied
                                // directly, with no IRPF gross-up. Workers with both net and gross
                                // concepts get both corrections in turn.
                                if (calculo.NominaSimuladaConVariaciones.Nomina.TotalDevengos > calculo.NominaSimuladaSinVariaciones.Nomina.TotalDevengos)
                                {
                                    diferenciaGarantia = calculo.NominaSimuladaConVariaciones.Nomina.TotalDevengos - calculo.NominaSimuladaSinVariaciones.Nomina.TotalDevengos;
                                    garantiaImporte = (garantiaImporte - diferenciaGarantia).Redondear();
                                }
                                else if (calculo.NominaSimuladaConVariaciones.Nomina.TotalDevengos < calculo.NominaSimuladaSinVariaciones.Nomina.TotalDevengos)
                                {
                                    diferenciaGarantia = calculo.NominaSimuladaSinVariaciones.Nomina.TotalDevengos - calculo.NominaSimuladaConVariaciones.Nomina.TotalDevengos;
                                    garantiaImporte = (garantiaImporte + diferenciaGarantia).Redondear();
                                }
                            }
                        }
                    }

                }
            }

            // A negative guarantee is reported as zero, together with its difference. The benefit
            // totals are read from the properties at this point, so the manual overrides and the
            // IsCalculoAtraso rule apply to them.
            return Ralrolio.Evolution.Laboral.Domain.Factories.Nominas.NominasFactory.CrearImporteVariacionIT(this.variacion,
                                                                                                            diasBaja,
                                                                                                            diasBajaNatural,
                                                                                                            baseRegDiariaCC,
                                                                                                            baseRegDiariaCP,
                                                                                                            baseRegiDiariaCCMax,
                                                                                                            baseRegiDiariaCPMax,
                                                                                                            this.PrestacionEmpresa,
                                                                                                            this.Indemnizacion,
                                                                                                            this.Indemnizacion75,
                                                                                                            garantiaImporte < decimal.Zero ? decimal.Zero : garantiaImporte,
                                                                                                            garantiaImporte < decimal.Zero ? decimal.Zero : diferenciaGarantia,
                                                                                                            this.ImportesPrestacionesYGarantias,
                                                                                                            this.PrestacionEmpresaNoCotizaEnAlta,
                                                                                                            this.IndemnizacionNoCotizaEnAlta,
                                                                                                            this.Indemnizacion75NoCotizaEnAlta,
                                                                                                            this.PrestacionEmpresaCotizaEnAlta,
                                                                                                            this.IndemnizacionCotizaEnAlta,
                                                                                                            this.Indemnizacion75CotizaEnAlta,
                                                                                                            calculo);
        }

        /// <summary>
        /// Rewrites the first guarantee concept of the cached with-leave simulation (illness,
        /// accident, maternity or pregnancy-risk code) to the new amount and moves the IRPF base
        /// with it. For example, base 2000 with old guarantee 100 and new 150 gives base 2050, and
        /// at 15% a deduction of 307.5. After recalculating the payroll, any remaining liquid gap
        /// is added to the result once, with no further iteration.
        /// </summary>
        private static decimal AjusteImporteGarantiaNeto(CalculoNominaBase calculo, decimal totalGarantia)
        {
            var conceptoDevengoGarantiaNomina = calculo.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == ConceptosNominaEnum.GarantiaEnfermedad.GetIntValue().ToString()
                                                                                                                                || x.Codigo == ConceptosNominaEnum.GarantiaAccidente.GetIntValue().ToString()
                                                                                                                                || x.Codigo == ConceptosNominaEnum.GarantiaMaternidad.GetIntValue().ToString()
                                                                                                                                || x.Codigo == ConceptosNominaEnum.GarantiaRiesgoEmbarazo.GetIntValue().ToString());
            // Without a guarantee concept in the simulation, nothing is changed and the amount is
            // returned as received.
            if (conceptoDevengoGarantiaNomina != null)
            {
                var conceptoDeducccionIRPF = calculo.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.FirstOrDefault(x => x.Codigo == ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue().ToString());
                if (conceptoDeducccionIRPF != null)
                {
                    conceptoDeducccionIRPF.Importe = conceptoDeducccionIRPF.Importe - conceptoDevengoGarantiaNomina.Devengo + totalGarantia;
                    conceptoDeducccionIRPF.Deduccion = (conceptoDeducccionIRPF.Importe * calculo.GetPorcentajeIRPF(ConceptosNominaEnum.DeduccionIRPFTrabajador.GetIntValue()) / 100).Redondear();
                }
                conceptoDevengoGarantiaNomina.Devengo = totalGarantia;

                // The liquid compared next is read after Actualizar, so it reflects the rewritten
                // devengo and IRPF.
                calculo.NominaSimuladaConVariaciones.Nomina.Actualizar();

                // Positive when the with-leave payroll still pays less than the payroll without
                // leave, negative when it pays more. Either sign moves the guarantee towards equal
                // liquid.
                decimal diferenciaLP = calculo.NominaSimuladaSinVariaciones.Nomina.LiquidoPercibir - calculo.NominaSimuladaConVariaciones.Nomina.LiquidoPercibir;

                if(diferenciaLP != decimal.Zero){
                    totalGarantia = totalGarantia + diferenciaLP;
                }
            }

            return totalGarantia;
        }

        /// <summary>
        /// Only daily calculations are adjusted. When the cotizados leave days equal the day number
        /// of the period end, the month total is clamped between the month minimum and maximum and
        /// converted back per IT day. For example, a maximum of 4000 with 30 days and a base of 150
        /// gives 4500, which becomes 4000 / 30 ≈ 133.33 if DiasBajaCotizadosIT is 30. The maximum
        /// is tested last, so it wins over the minimum.
        /// </summary>
        private decimal AjusteBRDCP(CalculoNominaBase calculo, decimal brdcp, decimal diasBaja)
        {
            if (calculo.TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                decimal maxBaseRegDiaria = calculo.ObtenerMaximoMesCalculadoCP(diasBaja);

                if (diasBaja == calculo.FechaFin.Day)
                {
                    decimal minBaseRegDiaria = calculo.ObtenerMinimoMesCalculadoCP(diasBaja);

                    if ((brdcp * diasBaja) < minBaseRegDiaria)
                    {
                        brdcp = minBaseRegDiaria / calculo.DiasBajaCotizadosIT;
                    }

                    if ((brdcp * diasBaja) > maxBaseRegDiaria)
                    {
                        brdcp = maxBaseRegDiaria / calculo.DiasBajaCotizadosIT;
                    }
                }
                else if (calculo.FechaInicio.TotalDays(calculo.FechaFin) == 31 && calculo.DiasBajaCotizadosIT == 30 && (brdcp * diasBaja) >= maxBaseRegDiaria)
                {
                    brdcp = maxBaseRegDiaria / (calculo.DiasBajaCotizadosIT + 1);
                }
            }

            return brdcp;
        }

        /// <summary>
        /// Mirrors AjusteBRDCP using the CC minimum and maximum. The two methods share the same day
        /// rules, so changing one without the other makes the two bases clamp differently.
        /// </summary>
        private decimal AjusteBRDCC(CalculoNominaBase calculo, decimal brdcc, decimal diasBaja)
        {
            if (calculo.TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                decimal maxBaseRegDiaria = calculo.ObtenerMaximoMesCalculadoCC(diasBaja);

                if (diasBaja == calculo.FechaFin.Day)
                {
                    decimal minBaseRegDiaria = calculo.ObtenerMinimoMesCalculadoCC(diasBaja);

                    if ((brdcc * diasBaja) < minBaseRegDiaria)
                    {
                        brdcc = minBaseRegDiaria / calculo.DiasBajaCotizadosIT;
                    }

                    if ((brdcc * diasBaja) > maxBaseRegDiaria)
                    {
                        brdcc = maxBaseRegDiaria / calculo.DiasBajaCotizadosIT;
                    }
                }
                else if (calculo.FechaInicio.TotalDays(calculo.FechaFin) == 31 && calculo.DiasBajaCotizadosIT == 30 && (brdcc * diasBaja) >= maxBaseRegDiaria)
                {
                    brdcc = maxBaseRegDiaria / (calculo.DiasBajaCotizadosIT + 1);
                }
            }

            return brdcc;
        }

        /// <summary>
        /// Under the gross/net particularity and outside simulations, it prorates the simulated
        /// devengo of the worker's first gross/net concept by leave days over month days and adds
        /// the small liquid gap. For example, 900 × 10 / 30 = 300, plus that gap. It computes the
        /// with-leave simulation when it is missing. It returns null when the particularity, the
        /// concept or a positive simulated amount is absent.
        /// </summary>
        private decimal? GetImporteGarantiaGarantizado(CalculoNominaBase calculo)
        {
            decimal? garantiaImporte = null;

            if (calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
            {
                var conceptoBrutoNeto = calculo.ConceptosSalariales.Where(x => x.BrutoNetoTrabajador.HasValue).FirstOrDefault();

                if (conceptoBrutoNeto != null && !calculo.SimulacionCalculo)
                {
                    if (calculo.NominaSimuladaConVariaciones == null)
                    {
                        calculo.CalcularNominaSimuladaConVariaciones(calculo, true, true);
                    }

                    decimal importeBrutoNetoSimulado = calculo.NominaSimuladaConVariaciones.Nomina.ConceptosSalariales.Where(x => x.Codigo == conceptoBrutoNeto.ConceptoSalarialMaestro.Codigo.ToString()).Sum(x => x.Devengo);

                    if (importeBrutoNetoSimulado > 0)
                    {
                        //Hay que meter en las garantias la diferencia de Liquido que hay entre cobrar el complemento neto o no
                        decimal diferenciaLiquidoComplementoNeto = GetDiferenciaLiquidoComplementoNeto(calculo, conceptoBrutoNeto, calculo.NominaSimuladaConVariaciones);

                        // A zero DiasMes divides by one instead, so a missing month length yields
                        // the unscaled product rather than an exception.
                        garantiaImporte = (importeBrutoNetoSimulado * calculo.DiasBajaDevengados / (calculo.DiasMes > decimal.Zero ? calculo.DiasMes : decimal.One)) + diferenciaLiquidoComplementoNeto;
                    }
                }
            }

            return garantiaImporte;
        }

        /// <summary>
        /// Recomputes the gross/net concept with the particularity and compares it with the
        /// simulated payroll's devengos minus deductions. Only a gap within ±0.2 is returned:
        /// 1500.15 against 1500.00 gives 0.15, while 1501 against 1500 gives zero.
        /// </summary>
        private decimal GetDiferenciaLiquidoComplementoNeto(CalculoNominaBase calculo, ConceptoSalarialTrabajador conceptoBrutoNeto, CalculoNominaBase calculoSimuladoConVariaciones)
        {
            var calculadoraBrutoNeto = Factories.Nominas.ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(conceptoBrutoNeto).WithParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones);

            var importeBrutoNeto = calculadoraBrutoNeto.CalcularImporte(calculo);

            decimal diferenciaLiquidoComplementoNeto = 0;

            var totalDevNominaSimulada = calculoSimuladoConVariaciones.Nomina.TotalDevengos - calculoSimuladoConVariaciones.Nomina.TotalDeducciones;

            var diferenciaImportes = importeBrutoNeto - totalDevNominaSimulada;

            if (Math.Abs(diferenciaImportes) <= 0.2m)
            {
                diferenciaLiquidoComplementoNeto = diferenciaImportes;
            }

            return diferenciaLiquidoComplementoNeto;
        }

        /// <summary>
        /// Runs two passes over day numbers counted from the leave start. The first adds the
        /// company and INSS benefits taken from the table. The second adds, for each guaranteed
        /// day, the guarantee minus that day's benefits. The second pass reads the first pass's
        /// entries by day number, so the passes must run in this order. It returns at once when the
        /// list is already built.
        /// </summary>
        protected void CalcularImportePrestacionesYGarantias(GarantiaIT garantiaIt, TablaPorcentajesIT tablaPorcentajes, CalculoNominaBase calculo)
        {
            if (this.ImportesCalculados)
            {
                return;
            }

            // A leave whose start lies after its end cannot be processed, so the calculation is
            // stopped with a translated message.
            if (variacion.FechaAlta.HasValue)
            {
                if (variacion.FechaBaja > variacion.FechaAlta.Value)
                {
                    throw new InvalidOperationException(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularPrestacionesXFechaBajaMayorAlta"));
                }
            }

            decimal diaDesdePrestacion = 0;
            decimal diaDesdePrestacionEmpresa = 0;

            // With the PrestacionEmpresa type the range is always counted in calendar days. The
            // date returned is the date of the first day number inside the period.
            DateTime fechaDesdePrestacion = this.GetDiaDesdeYDiaHasta(calculo, out diaDesdePrestacion, out diaDesdePrestacionEmpresa, TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa);

            // Although named for guarantees, this is the day counter of the benefit loop. It is
            // reset to the guarantee start before the second pass.
            decimal diaDesdeGarantia = diaDesdePrestacion;
            decimal diasCalendarioAGarantizar = 0;

            decimal diaHastaPrestacion = diaDesdePrestacionEmpresa;

            // Forced days replace the table-driven loop completely. The returned value is the day
            // number after the last forced day and limits the guarantee pass below.
            if (this.variacion.HasDiasForzados)
            {
                diaDesdePrestacion = this.AnyadirPrestacionConDiasForzados(tablaPorcentajes, diaDesdePrestacion, fechaDesdePrestacion, calculo);
            }
            else if (diaDesdePrestacion <= diaHastaPrestacion)
            {
                // The do-while body runs at least once, which the preceding range check makes
                // safe.
                do
                {
                    // The table returns null for day numbers without a company benefit, and those
                    // days add nothing.
                    ImportePrestacionOGarantia importeIndemnizacionEmpresa = tablaPorcentajes.PrestacionEmpresa(diaDesdeGarantia);

                    if (importeIndemnizacionEmpresa != null)
                    {
                        // Three percentage factors are applied one after another: partial ERE
                        // worked, partial maternity/paternity not worked, and partial retirement.
                        // For example, 50 at 100%, 100% and 50% ends as 25. A factor of 100 leaves
                        // the amount unchanged.
                        decimal porcentajeDiaEre = calculo.GetPorcentajeDiaEreParcialTrabajado(fechaDesdePrestacion);
                        importeIndemnizacionEmpresa.Importe = (importeIndemnizacionEmpresa.Importe * porcentajeDiaEre) / 100;

                        decimal porcentajeDiaMatPat = calculo.GetPorcentajeDiaMaternidadPaternidadParcialNoTrabajado(fechaDesdePrestacion);
                        importeIndemnizacionEmpresa.Importe = (importeIndemnizacionEmpresa.Importe * porcentajeDiaMatPat) / 100;

                        decimal porcentajePrestacionParcial = calculo.GetPorcentajeJubiladoParcial();
                        importeIndemnizacionEmpresa.Importe = (importeIndemnizacionEmpresa.Importe * porcentajePrestacionParcial) / 100;

                        importeIndemnizacionEmpresa.Fecha = fechaDesdePrestacion;
                        // Company benefits take the flag only from NoCotizaDiasBaja, while INSS
                        // entries below are also flagged for direct payment.
                        importeIndemnizacionEmpresa.CotizaEnAlta = variacion.NoCotizaDiasBaja(calculo);

                        this.AnyadirImportePrestacionOGarantia(importeIndemnizacionEmpresa);
                    }

                    ImportePrestacionOGarantia importeIndemnizacionINSS = tablaPorcentajes.IndemnizacionINSS(diaDesdeGarantia);

                    if (importeIndemnizacionINSS != null)
                    {
                        decimal porcentajeDiaEre = calculo.GetPorcentajeDiaEreParcialTrabajado(fechaDesdePrestacion);
                        importeIndemnizacionINSS.Importe = (importeIndemnizacionINSS.Importe * porcentajeDiaEre) / 100;

                        decimal porcentajeDiaMatPat = calculo.GetPorcentajeDiaMaternidadPaternidadParcialNoTrabajado(fechaDesdePrestacion);
                        importeIndemnizacionINSS.Importe = (importeIndemnizacionINSS.Importe * porcentajeDiaMatPat) / 100;

                        decimal porcentajePrestacionParcial = calculo.GetPorcentajeJubiladoParcial();
                        importeIndemnizacionINSS.Importe = (importeIndemnizacionINSS.Importe * porcentajePrestacionParcial) / 100;

                        importeIndemnizacionINSS.Fecha = fechaDesdePrestacion;
                        importeIndemnizacionINSS.CotizaEnAlta = variacion.NoCotizaDiasBaja(calculo) || variacion.EsPagoDirecto(calculo);

                        this.AnyadirImportePrestacionOGarantia(importeIndemnizacionINSS);
                    }

                    diaDesdeGarantia++;
                    // Counts calendar days covered by the benefit pass. It stays zero with forced
                    // days or an empty range, and it feeds the full-month check below.
                    diasCalendarioAGarantizar++;
                    fechaDesdePrestacion = fechaDesdePrestacion.AddDays(1);
                }
                while (diaDesdeGarantia <= diaHastaPrestacion);
            }

            decimal diaDesdeGarantizar = 0;
            decimal diaHastaGarantizar = 0;

            // The guarantee range may be counted in real workdays or distributed days, and the
            // start date is overwritten with the guarantee start.
            fechaDesdePrestacion = this.GetDiaDesdeYDiaHasta(calculo, out diaDesdeGarantizar, out diaHastaGarantizar, TipoImportePrestacionesGarantiasEnum.Garantia);

            // The days adjusted in the leave are added when the benefit pass covered a whole month
            // (31 days, or 28 or 29 in February), or when accrued days plus leave days make one.
            // For example, in a non-leap February 10 accrued plus 18 leave days make 28.
            if (!calculo.EsCalculoCotizacionJornadasReales && !calculo.AplicaParticularidad(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada) && calculo.TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                //Comprobar que se devengan todos los días del mes entero o el mes completado de abono de IT, ya que al tener en la baja una fecha en la que no se devengan días por ERE
                //la diferencia de meses se descuenta días y finalmente no se calcula la IT del total de los días, esto ajusta el número de días del calculo de la garantía del compementario
                if (diasCalendarioAGarantizar == 31 ||
                (calculo.FechaInicio.Month == 2 && (diasCalendarioAGarantizar == 28 || diasCalendarioAGarantizar == 29)) ||
                calculo.AplicaTrabajadorMensualCalculoDevengoDiasNaturalesMenosDiasIT_ERE() && (calculo.DiasDevengados + diasCalendarioAGarantizar == 31 || (calculo.FechaInicio.Month == 2 && (calculo.DiasDevengados + diasCalendarioAGarantizar == 28 || calculo.DiasDevengados + diasCalendarioAGarantizar == 29))))
                {
                    diaHastaGarantizar += calculo.DiasAjustadosEnBaja;
                }
            }

            // With forced days the guarantee ends at the last forced day. For example, forced days
            // from day 1 totalling 15 return 16, so guarantees run to day 15.
            if (variacion.HasDiasForzados)
            {
                diaHastaGarantizar = diaDesdePrestacion - 1;
            }

            if (diaDesdeGarantizar <= diaHastaGarantizar)
            {
                diaDesdeGarantia = diaDesdeGarantizar;

                do
                {
                    // Without a guarantee configuration the loop still walks the range but adds
                    // nothing.
                    if (garantiaIt != null)
                    {
                        // Earlier leaves of the same type whose initial start falls earlier in the
                        // same year, excluding relapses and continuations, are taken from the
                        // worker's records since the seniority date. DistinctBy on the initial
                        // start date makes a leave split across records count once.
                        // FechaAntiguedad is read with .Value.
                        var itsAnteriores = calculo.Trabajador.GetFichasDelPeriodo(calculo.Ficha.DatosContrato.FechaAntiguedad.Value, calculo.FechaFin)
                                                              .SelectMany(x => x.Variaciones)
                                                              .OfType<VariacionPeriodoIT>()
                                                              .ToList()
                                                              .Where(x => x.Tipo == variacion.Tipo
                                                                       && x.FechaBajaInicial.HasValue
                                                                       && variacion.FechaBajaInicial.HasValue
                                                                       && x.FechaBajaInicial.Value < variacion.FechaBajaInicial.Value
                                                                       && x.FechaBajaInicial.Value.Year == variacion.FechaBajaInicial.Value.Year
                                                                       && (!x.Recaida.HasValue || !x.Recaida.Value)
                                                                       && !x.IsContinuacion)
                                                              .DistinctBy(x => x.FechaBajaInicial)
                                                              .ToList();
                        int numeroITsAnteriores = itsAnteriores.Count();

                        decimal numeroDiasITsAnteriores = 0;
                        if (itsAnteriores != null && itsAnteriores.Count > 0)
                        {
                            foreach (var it in itsAnteriores)
                            {
                                if (it != null && it.FechaAlta != null)
                                {
                                    // Each earlier leave adds its days from start to discharge,
                                    // both ends included, so 3 to 7 March counts 5.
                                    numeroDiasITsAnteriores += it.FechaBaja.StartOfDay().TotalDays(it.FechaAlta.Value.EndOfDay());
                                    if (it.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral)//Para cálculos sucesivos únicamente
                                    {
                                        --numeroDiasITsAnteriores;
                                    }
                                }
                            }
                        }

                        // The configured guarantee for this day number depends on how many earlier
                        // leaves the worker had this year.
                        ImporteGarantia importeAGarantizar = garantiaIt.ImporteAGarantizar(diaDesdeGarantia, calculo, this.variacion, fechaDesdePrestacion, numeroITsAnteriores);

                        decimal porcentajeDiaEre = calculo.GetPorcentajeDiaEreParcialTrabajado(fechaDesdePrestacion);
                        importeAGarantizar.Importe = (importeAGarantizar.Importe * porcentajeDiaEre) / 100;

                        decimal porcentajeDiaMatPat = calculo.GetPorcentajeDiaMaternidadPaternidadParcialNoTrabajado(fechaDesdePrestacion);
                        importeAGarantizar.Importe = (importeAGarantizar.Importe * porcentajeDiaMatPat) / 100;

                        // Benefits are subtracted only when SinPrestacion is explicitly false.
                        // When it is null or true the full amount is guaranteed. For example, a
                        // guarantee of 80 with 60 of benefits that day leaves 20.
                        decimal prestacion = 0;
                        if (variacion.SinPrestacion.HasValue)
                        {
                            if (!variacion.SinPrestacion.Value)
                            {
                                prestacion = this.TotalPrestacionesOIndenmizacionesPorDia(diaDesdeGarantia);
                            }
                        }

                        decimal importe = importeAGarantizar.Importe - prestacion;
                        this.TotalBrutoAGarantizar += importeAGarantizar.Importe;

                        // Both the configuration rules in AplicaGarantia and the worker-level
                        // check must allow the day.
                        bool add = this.AplicaGarantia(calculo, importe, variacion, garantiaIt, diaDesdeGarantia, numeroITsAnteriores, numeroDiasITsAnteriores) && calculo.AplicaTrabajadorCalculosGarantiasIT();

                        if (add)
                        {
                            // Under monthly distribution of the working day, days not accrued
                            // according to the contract and the centre's calendar for the period's
                            // year get no guarantee.
                            if (calculo.AplicaParticularidad(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada))
                            {
                                if (!calculo.Ficha.DatosContrato.EsDiaDevengadoConDistribucionJornadayHoras(fechaDesdePrestacion, calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault()))
                                {
                                    add = false;
                                }
                            }

                            if (add)
                            {
                                // The entry stores the net amount after benefits, not the gross
                                // guarantee, and is always flagged as not contributing in the
                                // registered state.
                                ImportePrestacionOGarantia importeGarantia = NominasFactory.CrearImportePrestacionOGarantia(diaDesdeGarantia,
                                                                                                                            importeAGarantizar.BDG,
                                                                                                                            importe,
                                                                                                                            importeAGarantizar.Cantidad,
                                                                                                                            TipoImportePrestacionesGarantiasEnum.Garantia,
                                                                                                                            false);
                                importeGarantia.Fecha = fechaDesdePrestacion;

                                this.AnyadirImportePrestacionOGarantia(importeGarantia);
                            }
                        }
                    }

                    diaDesdeGarantia++;
                    fechaDesdePrestacion = fechaDesdePrestacion.AddDays(1);
                }
                while (diaDesdeGarantia <= diaHastaGarantizar);
            }

            // Set even when nothing was added, so the list may stay null while later calls treat
            // the work as done.
            this.ImportesCalculados = true;
        }

        /// <summary>
        /// Adds forced-day entries in a fixed order: company at 0%, company at 60%, INSS at 60%,
        /// INSS at 75%. Each day consumes one day number and one date. Starting at day 4 with 3
        /// days at 0% and 12 at 60% for the company gives days 4–6 at zero and 7–18 at 60%, and
        /// returns 19. Unlike the table loop, these amounts get no ERE, maternity or
        /// partial-retirement factors.
        /// </summary>
        private decimal AnyadirPrestacionConDiasForzados(TablaPorcentajesIT tablaPorcentajes, decimal diasDesde, DateTime fechaDesde, CalculoNominaBase calculoNomina)
        {
            if (this.variacion.NumDiasAlCeroPorciento.HasValue)
            {
                int dia = 1;
                while (dia <= this.variacion.NumDiasAlCeroPorciento.Value)
                {
                    // The post-increment gives the entry the current day number and leaves the
                    // counter on the next one, which is what the method returns.
                    var importeIndemnizacion = NominasFactory.CrearImportePrestacionOGarantia(diasDesde++, tablaPorcentajes.BRD, decimal.Zero, decimal.Zero, TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa, variacion.NoCotizaDiasBaja(calculoNomina));

                    if (importeIndemnizacion != null)
                    {
                        this.AnyadirImportePrestacionOGarantia(importeIndemnizacion);
                        importeIndemnizacion.Fecha = fechaDesde;
                    }

                    fechaDesde = fechaDesde.AddDays(1);

                    dia++;
                }
            }

            if (this.variacion.NumDiasAl60PorcientoEmpresa.HasValue)
            {
                int dia = 1;
                while (dia <= this.variacion.NumDiasAl60PorcientoEmpresa.Value)
                {
                    // The daily amount is 60% of the table's regulatory base: a base of 50 gives
                    // 30.
                    decimal importe = (tablaPorcentajes.BRD * 0.6m);

                    var importeIndemnizacion = NominasFactory.CrearImportePrestacionOGarantia(diasDesde++, tablaPorcentajes.BRD, importe, 60, TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa, variacion.NoCotizaDiasBaja(calculoNomina));

                    if (importeIndemnizacion != null)
                    {
                        this.AnyadirImportePrestacionOGarantia(importeIndemnizacion);
                        importeIndemnizacion.Fecha = fechaDesde;
                    }

                    fechaDesde = fechaDesde.AddDays(1);

                    dia++;
                }
            }

            if (this.variacion.NumDiasAl60PorcientoINSS.HasValue)
            {
                int dia = 1;
                while (dia <= this.variacion.NumDiasAl60PorcientoINSS.Value)
                {
                    decimal importe = (tablaPorcentajes.BRD * 0.6m);

                    var importeIndemnizacion = NominasFactory.CrearImportePrestacionOGarantia(diasDesde++, tablaPorcentajes.BRD, importe, 60, TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS, variacion.NoCotizaDiasBaja(calculoNomina) || variacion.EsPagoDirecto(calculoNomina));

                    if (importeIndemnizacion != null)
                    {
                        this.AnyadirImportePrestacionOGarantia(importeIndemnizacion);
                        importeIndemnizacion.Fecha = fechaDesde;
                    }

                    fechaDesde = fechaDesde.AddDays(1);

                    dia++;
                }
            }

            if (this.variacion.NumDiasAl75PorcientoINSS.HasValue)
            {
                int dia = 1;
                while (dia <= this.variacion.NumDiasAl75PorcientoINSS.Value)
                {
                    decimal importe = (tablaPorcentajes.BRD * 0.75m);

                    var importeIndemnizacion = NominasFactory.CrearImportePrestacionOGarantia(diasDesde++, tablaPorcentajes.BRD, importe, 75, TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS, variacion.NoCotizaDiasBaja(calculoNomina) || variacion.EsPagoDirecto(calculoNomina));

                    if (importeIndemnizacion != null)
                    {
                        this.AnyadirImportePrestacionOGarantia(importeIndemnizacion);
                        importeIndemnizacion.Fecha = fechaDesde;
                    }

                    fechaDesde = fechaDesde.AddDays(1);

                    dia++;
                }
            }

            return diasDesde;
        }

        /// <summary>
        /// Numbers the period's days relative to the leave start and returns the first and last day
        /// numbers inside the period, plus the date of the first one. For relapses and
        /// continuations the numbering continues from earlier linked segments, so thresholds based
        /// on the day of leave keep counting across segments.
        /// </summary>
        private DateTime GetDiaDesdeYDiaHasta(CalculoNominaBase calculo, out decimal diasDesde, out decimal diasHasta, TipoImportePrestacionesGarantiasEnum tipo)
        {
            DateTime fechaDesdePrestacion = this.variacion.FechaBaja.StartOfDay();
            DateTime rangoFechaInicio = fechaDesdePrestacion;

            DateTime rangoFechaDesdePrestacion = calculo.FechaInicio;
            DateTime rangoFechaHastaPrestacion = calculo.FechaFin;

            // A discharge before the period end cuts the range at the discharge day, the last day
            // of leave (as EvaluarFinDeLaBaja ends it).
            if (this.variacion.FechaAlta.HasValue && calculo.FechaFin > this.variacion.FechaAlta.Value)
            {
                rangoFechaHastaPrestacion = this.variacion.FechaAlta.Value.EndOfDay();
            }

            diasHasta = 0;
            diasDesde = 0;

            // A leave starting inside the period begins at day 1. Otherwise the day number is the
            // days elapsed since the leave start plus 1, counted in real workdays or distributed
            // days for guarantees when those modes apply; in calendar days, the days from the
            // leave start to the period's first day, both included (25 May to 1 June: day 8).
            if (fechaDesdePrestacion > calculo.FechaInicio)
            {
                diasDesde = 1;
            }
            else
            {
                if (tipo == TipoImportePrestacionesGarantiasEnum.Garantia && calculo.EsCalculoCotizacionJornadasReales)
                {
                    diasDesde = fechaDesdePrestacion.TotalDaysConJornadaRealPracticas(rangoFechaDesdePrestacion.StartOfDay(), calculo.VariacionDiasJornadasRealesPracticas.Dias) + 1;
                }
                else if (tipo == TipoImportePrestacionesGarantiasEnum.Garantia && calculo.AplicaParticularidad(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada))
                {
                    diasDesde = calculo.ObtenerDiasConDistribucionJornada(fechaDesdePrestacion, rangoFechaDesdePrestacion.StartOfDay()) + 1;
                }
                else
                {
                    diasDesde = fechaDesdePrestacion.TotalDays(rangoFechaDesdePrestacion.StartOfDay());
                }
            }

            // The last day number counts from the leave start to the range end. For example, a
            // leave from 25 May with discharge on 10 June in a June period ends at day 17.
            if (tipo == TipoImportePrestacionesGarantiasEnum.Garantia && calculo.EsCalculoCotizacionJornadasReales)
            {
                diasHasta = fechaDesdePrestacion.TotalDaysConJornadaRealPracticas(rangoFechaHastaPrestacion, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }
            else if (tipo == TipoImportePrestacionesGarantiasEnum.Garantia && calculo.AplicaParticularidad(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada))
            {
                diasHasta = calculo.ObtenerDiasConDistribucionJornada(fechaDesdePrestacion, rangoFechaHastaPrestacion);
            }
            else
            {
                diasHasta = fechaDesdePrestacion.TotalDays(rangoFechaHastaPrestacion);
            }

            decimal diasEntreBajaInicialYBajaFinal = 0;

            // Relapses and continuations add the days of earlier closed segments that share the
            // same initial start date and began before this one, searched across all the worker's
            // records.
            if (this.variacion.Recaida.HasValue && this.variacion.Recaida.Value || this.variacion.IsContinuacion)
            {
                List<VariacionPeriodoIT> itsAnteriores = new List<VariacionPeriodoIT>();
                foreach (var ficha in calculo.Trabajador.Fichas)
                {
                    if (ficha.Variaciones != null && ficha.Variaciones.Count > 0)
                    {
                        var vitsAnteriores = ficha.Variaciones.OfType<VariacionPeriodoIT>().Where(x => x.Id != this.variacion.Id && x.FechaBajaInicial == this.variacion.FechaBajaInicial && x.FechaAlta != null && x.FechaBaja < this.variacion.FechaBaja).ToList();

                        if (vitsAnteriores != null && vitsAnteriores.Count > 0)
                        {
                            itsAnteriores.AddRange(vitsAnteriores);
                        }
                    }
                }

                if (itsAnteriores.Count > 0)
                {
                    // The second OrderByDescending replaces the first, so the order is by month
                    // only. That is harmless because only the sum is used. A leave carried into the
                    // next month stands in both: each leave counts once.
                    foreach (var it in itsAnteriores.DistinctBy(x => x.FechaBaja).OrderByDescending(x => x.Anyo).OrderByDescending(x => x.Mes))
                    {
                        if (tipo == TipoImportePrestacionesGarantiasEnum.Garantia)
                        {
                            if (calculo.EsCalculoCotizacionJornadasReales)
                            {
                                diasDesde += it.FechaBaja.TotalDaysConJornadaRealPracticas(it.FechaAlta.Value.EndOfDay(), calculo.VariacionDiasJornadasRealesPracticas.Dias);
                            }
                            else if (calculo.AplicaParticularidad(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada))
                            {
                                diasDesde += calculo.ObtenerDiasConDistribucionJornada(it.FechaBaja, it.FechaAlta.Value.EndOfDay());
                            }
                            else
                            {
                                diasDesde += it.FechaBaja.TotalDays(it.FechaAlta.Value.EndOfDay());
                            }
                        }
                        else
                        {
                            diasDesde += it.FechaBaja.TotalDays(it.FechaAlta.Value.EndOfDay());
                        }
                    }
                }

                // The end number moves with the start. For example, a current segment starting
                // inside the period at day 1, with 10 earlier days, runs from 11 to 25 if it ends
                // at day 15.
                diasHasta = diasHasta + (diasDesde - 1);

                // When the segment began before the period, the days before the period were
                // counted in both numbers, so they are taken back out of the end. Example: a
                // segment from 25 May, a June period and 10 earlier days give a start of 8 + 10 =
                // 18 and an end of 37 + 17 − 7 = 47, so 30 June is day 47.
                if (this.variacion.FechaBaja < rangoFechaDesdePrestacion)
                {
                    if (tipo == TipoImportePrestacionesGarantiasEnum.Garantia)
                    {
                        if (calculo.EsCalculoCotizacionJornadasReales)
                        {
                            diasEntreBajaInicialYBajaFinal = this.variacion.FechaBaja.StartOfDay().TotalDaysConJornadaRealPracticas(rangoFechaDesdePrestacion, calculo.VariacionDiasJornadasRealesPracticas.Dias);
                        }
                        else if (calculo.AplicaParticularidad(ParticularidadesEnum.CalculoImporteMensualPorDistribucionJornada))
                        {
                            diasEntreBajaInicialYBajaFinal = calculo.ObtenerDiasConDistribucionJornada(this.variacion.FechaBaja.StartOfDay(), rangoFechaDesdePrestacion);
                        }
                        else
                        {
                            diasEntreBajaInicialYBajaFinal = this.variacion.FechaBaja.StartOfDay().TotalDays(rangoFechaDesdePrestacion) - 1;
                        }
                    }
                    else
                    {
                        diasEntreBajaInicialYBajaFinal = this.variacion.FechaBaja.StartOfDay().TotalDays(rangoFechaDesdePrestacion) - 1;
                    }

                    diasHasta = diasHasta - diasEntreBajaInicialYBajaFinal;
                }
            }

            // For these three types, a leave that starts inside the period has its first number
            // raised by one, and the returned date moves one day later with it, while the last
            // number is unchanged.
            if (this.variacion.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral || this.variacion.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || this.variacion.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
            {
                if (this.variacion.FechaBaja.Year == calculo.FechaInicio.Year && this.variacion.FechaBaja.Month == calculo.FechaInicio.Month)
                {
                    if (this.variacion.FechaBaja.Between(calculo.FechaInicio, calculo.FechaFin))
                    {
                        diasDesde++;
                    }
                }
            }

            // For a relapse, the date moves by the days between the segment start and the period
            // start, so 25 May with 7 such days gives 1 June. Otherwise it moves by the start
            // number minus one, truncated to whole days, so a start of 8 from 25 May also gives 1
            // June.
            if (this.variacion.Recaida.HasValue && this.variacion.Recaida.Value)
            {
                fechaDesdePrestacion = fechaDesdePrestacion.AddDays((int)diasEntreBajaInicialYBajaFinal > 0 ? (int)diasEntreBajaInicialYBajaFinal : 0);
            }
            else
            {
                fechaDesdePrestacion = fechaDesdePrestacion.AddDays((int)diasDesde > 0 ? (int)diasDesde - 1 : (int)diasDesde);
            }

            return fechaDesdePrestacion;
        }

        /// <summary>
        /// Grants the day when the net amount is positive and any manual guarantee is positive. A
        /// single line of the days-to-guarantee kind allows days while earlier leave days plus this
        /// day number, minus one for work accidents, stay within AlDia. For example, 12 earlier
        /// days on day 20 give 32, which exceeds an AlDia of 30. Otherwise the lines covering the
        /// day each allow it while the earlier-leave count stays below their limit, and the first
        /// line that allows it wins.
        /// </summary>
        private bool AplicaGarantia(CalculoNominaBase calculo, decimal importeGarantia, VariacionPeriodoIT variacion, GarantiaIT garantiaIt, decimal diaIt, int numeroITsAnteriores, decimal numeroDiasITsAnteriores)
        {
            bool devuelveImporte = true;
            devuelveImporte = importeGarantia > decimal.Zero && (!variacion.ImporteGarantiaITEmpresa.HasValue || (variacion.ImporteGarantiaITEmpresa.HasValue && variacion.ImporteGarantiaITEmpresa.Value > decimal.Zero));
            if (devuelveImporte && garantiaIt != null && garantiaIt.Lineas != null && garantiaIt.Lineas.Count > 0)
            {
                // Only a single line of this kind takes the day-count path. A line of this kind
                // mixed with others goes through the range lookup instead.
                if (garantiaIt.Lineas.Count == 1 && garantiaIt.Lineas.FirstOrDefault().NumeroITsTramoGarantizado == NumeroITsTramoGarantizadoEnum.NumeroDiasAGarantizar)
                {
                    decimal aldia = (Decimal)garantiaIt.Lineas.FirstOrDefault().AlDia;

                    int diferenciaAccidenteLaboralRecaida = 0;
                    //Trabajador en cálculos anteriores: acumular también la diferencia entre día de inicio y estimado del accidente por accidente in itinere
                    if (variacion.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral)
                    {
                        diferenciaAccidenteLaboralRecaida = 1;
                    }

                    devuelveImporte = aldia >= (numeroDiasITsAnteriores + diaIt - diferenciaAccidenteLaboralRecaida);
                }
                else
                {
                    // When no line covers the day, the loop below does not run and the result of
                    // the amount check stands.
                    var lineasDia = garantiaIt.Lineas.Where(x => diaIt >= (Decimal)x.DelDia && diaIt <= (Decimal)x.AlDia).OrderBy(x => x.DelDia).ThenBy(x => x.NumeroITsTramoGarantizado).ToList();
                    var numeroITsTramoGarantizado = lineasDia.DistinctBy(x => x.NumeroITsTramoGarantizado).Select(x => x.NumeroITsTramoGarantizado);

                    // More lines than distinct kinds means two lines of the same kind cover one
                    // day. For example, two UnaEnfermedad lines both covering day 5 stop the
                    // calculation with that day number in the message.
                    if (lineasDia.Count() > 1 && lineasDia.Count() > numeroITsTramoGarantizado.Count())
                    {
                        throw new InvalidOperationException(string.Format(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularImporteGarantizarDiaXVariasLineasGarantia"), diaIt));
                    }

                    if (lineasDia != null)
                    {
                        foreach (var lineaGarantia in lineasDia)
                        {
                            switch (lineaGarantia.NumeroITsTramoGarantizado)
                            {
                                case NumeroITsTramoGarantizadoEnum.UnaEnfermedad:
                                    {
                                        // Each numbered kind allows the day while fewer than that
                                        // many earlier leaves exist, so UnaEnfermedad applies only
                                        // to the year's first leave.
                                        devuelveImporte = numeroITsAnteriores < 1;
                                    }
                                    break;
                                case NumeroITsTramoGarantizadoEnum.DosEnfermedades:
                                    {
                                        devuelveImporte = numeroITsAnteriores < 2;
                                    }
                                    break;
                                case NumeroITsTramoGarantizadoEnum.TresEnfermedades:
                                    {
                                        devuelveImporte = numeroITsAnteriores < 3;
                                    }
                                    break;
                                case NumeroITsTramoGarantizadoEnum.CuatroEnfermedades:
                                    {
                                        devuelveImporte = numeroITsAnteriores < 4;
                                    }
                                    break;
                                case NumeroITsTramoGarantizadoEnum.CincoEnfermedades:
                                    {
                                        devuelveImporte = numeroITsAnteriores < 5;
                                    }
                                    break;
                                case NumeroITsTramoGarantizadoEnum.SeisEnfermedades:
                                    {
                                        devuelveImporte = numeroITsAnteriores < 6;
                                    }
                                    break;
                                case NumeroITsTramoGarantizadoEnum.SieteEnfermedades:
                                    {
                                        devuelveImporte = numeroITsAnteriores < 7;
                                    }
                                    break;
                                case NumeroITsTramoGarantizadoEnum.OchoEnfermedades:
                                    {
                                        devuelveImporte = numeroITsAnteriores < 8;
                                    }
                                    break;
                                case NumeroITsTramoGarantizadoEnum.NueveEnfermedades:
                                    {
                                        devuelveImporte = numeroITsAnteriores < 9;
                                    }
                                    break;
                                case NumeroITsTramoGarantizadoEnum.TodasRestoLasEnfermedades:
                                    {
                                        devuelveImporte = true;
                                    }
                                    break;
                                default:
                                    devuelveImporte = true;
                                    break;
                            }
                            // The first line that allows the day ends the search. A refusing line
                            // is overridden by any later line that allows it.
                            if (devuelveImporte) break;
                        }
                    }
                }
            }
            return devuelveImporte;
        }

        /// <summary>
        /// Sums only the company and INSS entries for one day number; guarantee entries never
        /// reduce another guarantee.
        /// </summary>
        private decimal TotalPrestacionesOIndenmizacionesPorDia(decimal dia)
        {
            if (this.ImportesPrestacionesYGarantias == null)
            {
                return decimal.Zero;
            }

            return this.ImportesPrestacionesYGarantias.Where(x => x.Dia == dia && (x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS || x.Tipo == TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa)).Sum(x => x.Importe);
        }

        /// <summary>
        /// Creates the shared list on first use, so the totals can tell "nothing added" from
        /// "empty" only by null. A null entry is rejected.
        /// </summary>
        private void AnyadirImportePrestacionOGarantia(ImportePrestacionOGarantia importe)
        {
            if (importe == null)
            {
                throw new ArgumentNullException(nameof(importe));
            }

            if (this.ImportesPrestacionesYGarantias == null)
            {
                this.ImportesPrestacionesYGarantias = new List<ImportePrestacionOGarantia>();
            }

            this.ImportesPrestacionesYGarantias.Add(importe);
        }

        /// <summary>
        /// Turns the cotizados leave days for the extra pay into days to deduct according to its
        /// discount type. For 20 days: full gives 20; whole days gives 20, or 0 for a partial IT
        /// other than 100%; 60 gives 12; 75 gives 15; an informed 40% gives 8. The percentage-based
        /// type is left to subclasses, and an unknown type throws NotSupportedException.
        /// </summary>
        public decimal CalcularDiasADescontar(PagaExtra pagaExtra, CalculoNominaBase calculo)
        {
            decimal diasADescontar = 0;

            decimal diasBaja = this.variacion.NumDiasBajaCotizados(calculo, pagaExtra);

            if (pagaExtra.TipoDescuentoIt == TipoDescuentoIt.DescuentaCompleto)
            {
                diasADescontar = diasBaja;
            }
            else if (pagaExtra.TipoDescuentoIt == TipoDescuentoIt.DescuentaDiasCompletos)
            {
                if (this.variacion.PorcentajeITParcial == decimal.Zero || this.variacion.PorcentajeITParcial == 100)
                {
                    diasADescontar = diasBaja;
                }
            }
            else if (pagaExtra.TipoDescuentoIt == TipoDescuentoIt.DescuentaDias60)
            {
                // These literals are culture-independent decimal constants. The 75 case
                // multiplies by 0.75.
                diasADescontar = diasBaja * 0.6m;
            }
            else if (pagaExtra.TipoDescuentoIt == TipoDescuentoIt.DescuentaDias75)
            {
                diasADescontar = diasBaja * 0.75m;
            }
            else if (pagaExtra.TipoDescuentoIt == TipoDescuentoIt.NoDescuenta)
            {
                diasADescontar = 0;
            }
            else if (pagaExtra.TipoDescuentoIt == TipoDescuentoIt.DescuentaPorPorcentajeInformado)
            {
                // An informed-percentage discount with no percentage stops with a translated
                // message instead of deducting nothing.
                if (!pagaExtra.PorcentajeDescuentoIT.HasValue)
                {
                    throw new InvalidOperationException(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("InformarPorcentajeDescuentoITPagasExtra"));
                }

                diasADescontar = diasBaja * (pagaExtra.PorcentajeDescuentoIT.Value / 100);
            }
            else if (pagaExtra.TipoDescuentoIt == TipoDescuentoIt.DescuentaSegunPorcentaje)
            {
                diasADescontar = CalcularDiasPagaExtraSegunPorcentaje(calculo);
            }
            else
            {
                throw new NotSupportedException();
            }

            return diasADescontar;
        }

        /// <summary>
        /// Receives the same backlog bases as Calcular, so the table built during a backlog
        /// calculation can use them.
        /// </summary>
        protected abstract TablaPorcentajesIT ObtenerTabla(CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null, decimal? baseRegDiariaAtrasoCP = null);

        /// <summary>
        /// May return null, and then no guarantee entries are added and the guarantee adjustments
        /// in Calcular are skipped. Calcular calls it several times per run.
        /// </summary>
        protected abstract GarantiaIT ObtenerGarantiaIT(CalculoNominaBase calculo);

        /// <summary>
        /// Used only for the percentage-based extra-pay discount type in CalcularDiasADescontar.
        /// </summary>
        protected abstract decimal CalcularDiasPagaExtraSegunPorcentaje(CalculoNominaBase calculo);
    }
}
