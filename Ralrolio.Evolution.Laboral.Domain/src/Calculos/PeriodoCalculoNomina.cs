/*
 * Splits one payroll calculation period into contribution segments (Tramo) and measures its days,
 * bonus days and bonus hours. GenerarTramos is the entry point: Aplica decides whether the period
 * produces anything, and then either GenerarTramoDeAlta builds one prorated working segment or the
 * attached variation builds its own segments. The result is kept in the private Tramos list, which
 * later calls read: AjustarTramoA30Dias, LimpiarBasesPrimerTramo and HorasBonificacion.
 * AjustarA30Dias sets AjustadoA30Dias and DiasDeAjuste, which day counts and segment building
 * read, so it takes effect only if it runs before them. The remaining internal methods are helpers
 * that variations call to build and rebalance partial ERE segments against the calculation's
 * totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Each instance covers FechaInicio to FechaFin, and the classification properties below all
    /// test the attached Variacion against that range.
    /// </summary>
    public class PeriodoCalculoNomina : PeriodoBase
    {
        /// <summary>
        /// Main variation ruling the period; when it is null the period counts as ordinary working
        /// time (alta).
        /// </summary>
        public VariacionBase Variacion { get; set; }

        /// <summary>
        /// Second variation overlapping a partial ERE or partial IT period; the ERE and IT
        /// properties below test whether it is present and, for EsPeriodoDeEREParcialIT, whether it
        /// is an IT period.
        /// </summary>
        public VariacionBase VariacionTramoParcial { get; set; }

        /// <summary>
        /// Tick length of one day minus one second, measured on a fixed date with no DST change. It
        /// matches ranges that end at 23:59:59 rather than at midnight.
        /// </summary>
        private long UnDia
        {
            get
            {
                var anio = 1984;
                var mes = 2;
                var dia = 4;

                var fecha = new DateTime(anio, mes, dia);
                return (fecha.AddDays(1).AddSeconds(-1) - fecha).Ticks; // days has been rounded up!
            }
        }

        public decimal Dias
        {
            // The ticks of the range are divided by a day minus a second using long integer
            // division, so the remainder is dropped. 00:00 to 23:59:59 of one day gives
            // 86399/86399 = 1. A range from the 1st 00:00 to the 10th 23:59:59 is 863999 seconds,
            // and 863999/86399 truncates to 10. An empty range gives 0.
            get { return (FechaFin - FechaInicio).Ticks / UnDia; }
        }

        /// <summary>
        /// True with no variation, or when the variation is a partial strike, so partial-strike
        /// days are built as working segments that the variation then modifies.
        /// </summary>
        public bool EsPeriodoDeAlta
        {
            get
            {
                return Variacion == null
                       || (Variacion is VariacionDiaYHora && ((VariacionDiaYHora)Variacion).Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial
                           );
            }
        }

        public bool EsSalariosTramitacion
        {
            get
            {
                // Short-circuits on EsPeriodoDeAlta, so Variacion is non-null by the time GetType
                // is called. The runtime type must accept a VariacionSalariosTramitacion through
                // IsAssignableFrom.
                return !EsPeriodoDeAlta && this.Variacion.GetType().IsAssignableFrom(typeof(VariacionSalariosTramitacion));
            }
        }

        public bool EsPeriodoDeAbsentismoPermisoNoRetribuido
        {
            get
            {
                // Needs an abstention or unpaid-leave variation with a day list, and is true only
                // if at least one listed day falls Between this period's dates.
                if (Variacion != null
                    && Variacion is VariacionDiaYHora
                    && (((VariacionDiaYHora)Variacion).Tipo == TipoDiaYHoraEnum.DiasAbstencion
                        || ((VariacionDiaYHora)Variacion).Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido)
                    && ((VariacionDiaYHora)Variacion).Dias != null)
                {
                    return ((VariacionDiaYHora)Variacion).Dias.ToList().Any(x => x.Fecha.Between(FechaInicio, FechaFin));
                }

                return false;
            }
        }

        /// <summary>
        /// Same test as the previous property, restricted to unpaid leave alone.
        /// </summary>
        public bool EsPeriodoermisoNoRetribuido
        {
            get
            {
                return Variacion != null
                       && Variacion is VariacionDiaYHora
                       && ((VariacionDiaYHora)Variacion).Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido
                       && ((VariacionDiaYHora)Variacion).Dias != null
                       && ((VariacionDiaYHora)Variacion).Dias.ToList().Any(x => x.Fecha.Between(FechaInicio, FechaFin));
            }
        }

        /// <summary>
        /// True only for a total-strike variation with at least one listed day inside the period.
        /// </summary>
        public bool EsPeriodoDeHuelgaTotal
        {
            get
            {
                return Variacion != null
                       && Variacion is VariacionDiaYHora
                       && ((VariacionDiaYHora)Variacion).Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal
                       && ((VariacionDiaYHora)Variacion).Dias != null
                       && ((VariacionDiaYHora)Variacion).Dias.ToList().Any(x => x.Fecha.Between(FechaInicio, FechaFin));
            }
        }

        /// <summary>
        /// An ERE day counts as total only when its Cantidad is exactly 100.
        /// </summary>
        public bool EsPeriodoDeERETotal
        {
            get
            {
                return Variacion != null
                       && Variacion is VariacionDiaYHora
                       && ((VariacionDiaYHora)Variacion).Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo
                       && ((VariacionDiaYHora)Variacion).Dias != null
                       && ((VariacionDiaYHora)Variacion).Dias.ToList().Any(x => x.Fecha.Between(FechaInicio, FechaFin) && x.Cantidad == 100);
            }
        }

        /// <summary>
        /// Partial ERE means some day inside the period has a Cantidad strictly between 0 and 100;
        /// 0 and 100 both fail.
        /// </summary>
        public bool EsPeriodoDeEREParcial
        {
            get
            {
                return Variacion != null
                       && Variacion is VariacionDiaYHora
                       && ((VariacionDiaYHora)Variacion).Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo
                       && ((VariacionDiaYHora)Variacion).Dias != null
                       && ((VariacionDiaYHora)Variacion).Dias.ToList().Any(x => x.Fecha.Between(FechaInicio, FechaFin) && x.Cantidad < 100 && x.Cantidad > 0);
            }
        }

        /// <summary>
        /// Partial ERE with no overlapping second variation, so only working time fills the
        /// remainder of the ERE day.
        /// </summary>
        public bool EsPeriodoDeEREParcialAlta
        {
            get
            {
                return Variacion != null
                       && Variacion is VariacionDiaYHora
                       && ((VariacionDiaYHora)Variacion).Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo
                       && ((VariacionDiaYHora)Variacion).Dias != null
                       && ((VariacionDiaYHora)Variacion).Dias.ToList().Any(x => x.Fecha.Between(FechaInicio, FechaFin) && x.Cantidad < 100 && x.Cantidad > 0)
                       && VariacionTramoParcial == null;
            }
        }

        /// <summary>
        /// Partial ERE whose remainder overlaps a temporary incapacity (IT) period held in
        /// VariacionTramoParcial.
        /// </summary>
        public bool EsPeriodoDeEREParcialIT
        {
            get
            {
                return Variacion != null
                       && Variacion is VariacionDiaYHora
                       && ((VariacionDiaYHora)Variacion).Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo
                       && ((VariacionDiaYHora)Variacion).Dias != null
                       && ((VariacionDiaYHora)Variacion).Dias.ToList().Any(x => x.Fecha.Between(FechaInicio, FechaFin) && x.Cantidad < 100 && x.Cantidad > 0)
                       && VariacionTramoParcial != null && VariacionTramoParcial is VariacionPeriodoIT;
            }
        }

        /// <summary>
        /// Total IT is an IT variation with PorcentajeITParcial exactly 0 and no overlapping second
        /// variation.
        /// </summary>
        public bool EsPeriodoDeITTotal
        {
            get
            {
                return Variacion != null
                       && Variacion is VariacionPeriodoIT
                       && ((VariacionPeriodoIT)Variacion).PorcentajeITParcial == 0
                       && VariacionTramoParcial == null;
            }
        }

        /// <summary>
        /// Partial IT is any positive PorcentajeITParcial with no overlapping second variation.
        /// </summary>
        public bool EsPeriodoDeITParcial
        {
            get
            {
                return Variacion != null
                       && Variacion is VariacionPeriodoIT
                       && ((VariacionPeriodoIT)Variacion).PorcentajeITParcial > 0
                       && VariacionTramoParcial == null;
            }
        }

        public bool EsPeriodoDeITParcialAlta
        {
            get
            {
                return Variacion != null
                       && Variacion is VariacionPeriodoIT
                       && ((VariacionPeriodoIT)Variacion).PorcentajeITParcial > 0
                       && VariacionTramoParcial == null && VariacionTramoParcial == null;
            }
        }

        /// <summary>
        /// Segments built by the last GenerarTramos call that produced any; null until then. Later
        /// adjustments and hour prorating read from here.
        /// </summary>
        private IEnumerable<Tramo> Tramos { get; set; }

        private bool HasTramoAjustadoA30Dias
        {
            get { return Tramos != null && Tramos.Any(x => x.AjustadoA30Dias); }
        }

        private Tramo TramoAjustadoA30Dias
        {
            get { return Tramos != null ? Tramos.FirstOrDefault(x => x.AjustadoA30Dias) : null; }
        }

        /// <summary>
        /// Set only by AjustarA30Dias(true); once true, nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool AjustadoA30Dias
        {
            get;
            private set;
        }

        /// <summary>
        /// Signed day correction to a 30-day month: -1 for a 31-day month, +2 for a 28-day month.
        /// It is added to Dias in Aplica and AplicaSolidaridadPrimerTramo and to counts in
        /// DiasBonificacion.
        /// </summary>
        public decimal DiasDeAjuste
        {
            get;
            private set;
        }

        /// <summary>
        /// When Aplica is false Tramos is left untouched and returned as it stands, null if no
        /// earlier call produced segments.
        /// </summary>
        internal IEnumerable<Tramo> GenerarTramos(CalculoNominaBase calculo)
        {
            if (Aplica(calculo))
            {
                if (EsPeriodoDeAlta)
                {
                    // An alta period yields exactly one segment; a partial-strike variation may
                    // still reshape it through ModificarTramo.
                    var tramo = GenerarTramoDeAlta(calculo);

                    if (Variacion != null)
                    {
                        tramo = Variacion.ModificarTramo(this, calculo, tramo);
                    }

                    Tramos = new List<Tramo> { tramo };
                }
                else
                {
                    // Any other period leaves segment building to the variation, which receives
                    // this period and the calculation.
                    Tramos = Variacion.GenerarTramos(this, calculo);

                    // A zero-day period opening the calculation with an excess BCC keeps its
                    // segment but loses its bases, so the excess is reported without any days or
                    // amounts of its own.
                    if (AplicaSolidaridadPrimerTramo(calculo))
                    {
                        LimpiarBasesPrimerTramo();
                    }
                }
            }

            return Tramos;
        }

        /// <summary>
        /// Zeroes the bases, hours, INSS benefits and bonus of the earliest-starting segment and
        /// clears its ERE coefficient, while dates and day counts stay as they are. It does nothing
        /// when Tramos is null or empty.
        /// </summary>
        public void LimpiarBasesPrimerTramo()
        {
            if (Tramos != null && Tramos.Count() > 0)
            {
                // Segments are sorted by start date first, because the variation may return them
                // in any order.
                var primerTramo = Tramos.OrderBy(x => x.FechaInicio).FirstOrDefault();
                primerTramo.BCC = 0;
                primerTramo.BCCParcial = 0;
                primerTramo.BCCSinPPE = 0;
                primerTramo.BCP = 0;
                primerTramo.BCPParcial = 0;
                primerTramo.BaseDesempleoPluriempleo = 0;
                primerTramo.BaseDesempleoPluriempleoParcial = 0;
                primerTramo.BaseFOGASAPluriempleo = 0;
                primerTramo.BaseFOGASAPluriempleoParcial = 0;
                primerTramo.BaseFormacionProfesionalPluriempleo = 0;
                primerTramo.BaseFormacionProfesionalPluriempleoParcial = 0;
                primerTramo.BaseHorasComplementarias = 0;
                primerTramo.BaseHorasExtra = 0;
                primerTramo.BaseHorasExtraEstructurales = 0;
                primerTramo.Horas = 0;
                primerTramo.HorasTutoria = 0;
                primerTramo.HorasComplementarias = 0;
                primerTramo.HorasFormacion = 0;
                primerTramo.HorasFormacionDistancia = 0;
                primerTramo.PrestacionINSSAccidente = 0;
                primerTramo.PrestacionINSSEnfermedad = 0;
                primerTramo.Bonificacion = 0;
                primerTramo.CoeficienteEREParcial = null;                
                primerTramo.PorcentajeTrabajado = 0;
            }
        }

        /// <summary>
        /// A period applies if it has days after adjustment, or if any of the listed
        /// calculation-level reasons holds. So a zero-day period still produces segments for a
        /// part-time contract, a forced monthly calculation, an IT with INSS benefit, an IT relapse
        /// joined to an earlier period, or a first-segment excess.
        /// </summary>
        private bool Aplica(CalculoNominaBase calculo)
        {
            // The part-time coefficient counts only strictly between 0 and 1000; both 0 and 1000
            // fail this test.
            if ((Dias + DiasDeAjuste) > 0
                || (calculo.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue && (calculo.Ficha.DatosContrato.CoeficienteTiempoParcial.Value > 0 && calculo.Ficha.DatosContrato.CoeficienteTiempoParcial.Value < 1000))
                || calculo.EsCalculoMensualForzado()
                || (Variacion is VariacionPeriodoIT && calculo.CalculoPrestacionesIT.HasPrestacionINSS(Variacion))
                || EsFactibleUnificarPeriodo(calculo)
                || AplicaSolidaridadPrimerTramo(calculo))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// All three must hold: a positive BCC excess on the first segment, zero days after the
        /// 30-day adjustment, and a start equal to the calculation's start.
        /// </summary>
        public bool AplicaSolidaridadPrimerTramo(CalculoNominaBase calculo)
        {
            return calculo.ExcesoBCCTramo1 > 0 && (Dias + DiasDeAjuste) == 0 && FechaInicio == calculo.FechaInicio;
        }

        /// <summary>
        /// True only for an IT relapse (Recaida true) that directly continues another IT period of
        /// the same calculation. Both IT periods must share the initial sick-leave date and have
        /// different variation ids.
        /// </summary>
        private bool EsFactibleUnificarPeriodo(CalculoNominaBase calculo)
        {
            var esFactible = false;
            var variacion = Variacion as VariacionPeriodoIT;
            if (variacion != null)
            {
                if (variacion.Recaida.HasValue)
                {
                    if (variacion.Recaida.Value)
                    {
                        // Continuity is exact to the second: the other period must end one second
                        // before this one starts, for example at 23:59:59 on the 14th when this
                        // one starts at 00:00 on the 15th.
                        esFactible = calculo.PeriodosCalculo.FirstOrDefault(x =>
                            x.Variacion != null && x.Variacion.Id != variacion.Id            
                            && x.Variacion is VariacionPeriodoIT
                            && ((VariacionPeriodoIT)x.Variacion).FechaBajaInicial == variacion.FechaBajaInicial
                            && FechaInicio.AddSeconds(-1) == x.FechaFin) != null;
                    }
                }
            }

            return esFactible;
        }

        private Tramo GenerarTramoDeAlta(CalculoNominaBase calculo)
        {
            // Day count used for prorating. It defaults to Dias; real-day or internship contracts
            // count only their listed days, and working-time distribution contracts use the
            // calculation's own count.
            var dias = Dias;
            if (calculo.EsCalculoCotizacionJornadasReales || calculo.AplicaTrabajadorPracticasNoRemuneradas())
            {
                dias = FechaInicio.TotalDaysConJornadaRealPracticas(FechaFin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }
            else if (calculo.AplicaCalculoImporteMensualDistribucionJornada())
            {
                dias = calculo.ObtenerDiasConDistribucionJornada(FechaInicio, FechaFin);
            }

            decimal bcc = 0;
            decimal bccSinPPE = 0;
            // Common and professional contingency bases start from the calculation's alta totals
            // only when those contingencies apply; otherwise they stay 0 and prorate to 0.
            if (calculo.AplicaContingenciasComunes())
            {
                bcc = calculo.BCCDiasAlta;
                bccSinPPE = calculo.BCCSinPPE;
            }

            decimal bcp = 0;
            if (calculo.AplicaContingenciasProfesionalesTramo())
            {
                bcp = calculo.BCPDiasAlta;
            }

            decimal? baseDesempleo = calculo.BaseDesempleoDiasAlta;
            decimal? baseFogasa = calculo.BaseFogasaDiasAlta;
            decimal? baseFormacionProfesional = calculo.BaseFormacionProfesionalDiasAlta;

            // The part-time branch prorates by hours instead of days.
            // horaConContratoTiempoParcialAux keeps the hours before the one-hour special case
            // below replaces them with days.
            decimal horasConContratoTiempoParcial = 0;
            decimal horaConContratoTiempoParcialAux = 0;
            if (calculo.Ficha.EsCalculoTiempoParcial && !calculo.EsCalculoNominaRegimenAgrario)
            {
                // Quoted hours exclude complementary hours, rounded up, so only ordinary contract
                // hours form the divisor.
                var horasCotizadas = calculo.HorasCotizadas - calculo.HorasComplementariasTotal.RedondearCeiling();

                horasConContratoTiempoParcial = calculo.ObtenerHorasTrabajadas(FechaInicio, FechaFin, false).RedondearCeiling();

                decimal horasBajaTrabajadas = calculo.ObtenerHorasBajaTrabajadas(FechaInicio, FechaFin);
                horasConContratoTiempoParcial = horasConContratoTiempoParcial - horasBajaTrabajadas;

                // Caps or fills this period's hours against hours already stored on the payslip's
                // segments. It may also rewrite horasCotizadas to 1 when it was 0.
                horasConContratoTiempoParcial = this.GetHorasTrabajadasTiempoParcialTramos(calculo, horasConContratoTiempoParcial, ref horasCotizadas);

                horaConContratoTiempoParcialAux = horasConContratoTiempoParcial;
                // When both hour figures are 1 and the calculation has more than one alta period,
                // a one-hour share would give each period the whole base. Prorating switches to
                // days: alta days become the divisor and this period's days the share.
                if (horasCotizadas == horasConContratoTiempoParcial && horasCotizadas == 1)
                {
                    if (calculo.PeriodosCalculo.Count(x => x.EsPeriodoDeAlta) > 1)
                    {
                        horasCotizadas = calculo.DiasCotizadosAlta;
                        horasConContratoTiempoParcial = dias;
                    }
                }

                // Share of the base is base / quoted hours * period hours; for example BCC 1200,
                // 80 quoted hours and 20 period hours give 300. Zero alta days or zero quoted
                // hours give 0, which also avoids dividing by zero.
                bcc = calculo.DiasCotizadosAlta == 0 || horasCotizadas == 0 ? 0 : bcc / horasCotizadas * horasConContratoTiempoParcial;
                bccSinPPE = calculo.DiasCotizadosAlta == 0 || horasCotizadas == 0 ? 0 : bccSinPPE / horasCotizadas * horasConContratoTiempoParcial;
                bcp = calculo.DiasCotizadosAlta == 0 || horasCotizadas == 0 ? 0 : bcp / horasCotizadas * horasConContratoTiempoParcial;

                // A separate unemployment base is kept only when its multi-employment percentage
                // is below 100 and differs from the common contingencies one; otherwise the base
                // is null.
                if ((calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo))
                {
                    if (calculo.AplicaCotizacionDesempleo())
                    {
                        baseDesempleo = (calculo.DiasCotizadosAlta == 0 || horasCotizadas == 0 ? 0 : baseDesempleo / horasCotizadas * horasConContratoTiempoParcial) ?? 0;
                    }
                    else
                    {
                        // When unemployment contribution does not apply, the calculation's whole
                        // BCP is used unprorated, or 0 with no alta days. The FOGASA and
                        // vocational training blocks below follow the same three-way rule.
                        baseDesempleo = calculo.DiasCotizadosAlta == 0 ? 0 : calculo.BCP;
                    }
                }
                else
                {
                    baseDesempleo = null;
                }

                if ((calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo))
                {
                    if (calculo.AplicaCotizacionFondoGarantiaSocial())
                    {
                        baseFogasa = (calculo.DiasCotizadosAlta == 0 || horasCotizadas == 0 ? 0 : baseFogasa / horasCotizadas * horasConContratoTiempoParcial) ?? 0;
                    }
                    else
                    {
                        baseFogasa = calculo.DiasCotizadosAlta == 0 ? 0 : calculo.BCP;
                    }
                }
                else
                {
                    baseFogasa = null;
                }

                if ((calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo))
                {
                    if (calculo.AplicaCotizacionFormacionProfesional())
                    {
                        baseFormacionProfesional = (calculo.DiasCotizadosAlta == 0 || horasCotizadas == 0 ? 0 : baseFormacionProfesional / horasCotizadas * horasConContratoTiempoParcial) ?? 0;
                    }
                    else
                    {
                        baseFormacionProfesional = calculo.DiasCotizadosAlta == 0 ? 0 : calculo.BCP;
                    }
                }
                else
                {
                    baseFormacionProfesional = null;
                }
            }
            else
            {
                // Full-time prorating by days: base / alta days * period days, so BCC 3000 over 30
                // alta days with a 10-day period gives 1000. The unemployment, FOGASA and training
                // bases follow the same pluriempleo rules as the part-time branch.
                bcc = calculo.DiasCotizadosAlta == 0 ? 0 : bcc / calculo.DiasCotizadosAlta * dias;
                bccSinPPE = calculo.DiasCotizadosAlta == 0 ? 0 : bccSinPPE / calculo.DiasCotizadosAlta * dias;
                bcp = calculo.DiasCotizadosAlta == 0 ? 0 : bcp / calculo.DiasCotizadosAlta * dias;

                if ((calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo))
                {
                    if (calculo.AplicaCotizacionDesempleo())
                    {
                        baseDesempleo = (calculo.DiasCotizadosAlta == 0 ? 0 : baseDesempleo / calculo.DiasCotizadosAlta * dias) ?? 0;
                    }
                    else
                    {
                        baseDesempleo = calculo.DiasCotizadosAlta == 0 ? 0 : calculo.BCP;
                    }
                }
                else
                {
                    baseDesempleo = null;
                }

                if ((calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo))
                {
                    if (calculo.AplicaCotizacionFondoGarantiaSocial())
                    {
                        baseFogasa = (calculo.DiasCotizadosAlta == 0 ? 0 : baseFogasa / calculo.DiasCotizadosAlta * dias) ?? 0;
                    }
                    else
                    {
                        baseFogasa = calculo.DiasCotizadosAlta == 0 ? 0 : calculo.BCP;
                    }
                }
                else
                {
                    baseFogasa = null;
                }

                if ((calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo))
                {
                    if (calculo.AplicaCotizacionFormacionProfesional())
                    {
                        baseFormacionProfesional = (calculo.DiasCotizadosAlta == 0 ? 0 : baseFormacionProfesional / calculo.DiasCotizadosAlta * dias) ?? 0;
                    }
                    else
                    {
                        baseFormacionProfesional = calculo.DiasCotizadosAlta == 0 ? 0 : calculo.BCP;
                    }
                }
                else
                {
                    baseFormacionProfesional = null;
                }
            }

            // The factory receives both the calendar Dias and the prorating count dias, plus the
            // calculation's overtime and complementary-hour figures.
            var tramo = TramosFactory.CrearTramoDeAlta(calculo.Centro, FechaInicio, FechaFin, Dias, dias, bcc, bcp, baseDesempleo, baseFogasa, baseFormacionProfesional,
                calculo.FechaInicioPeriodoDevengo, calculo.FechaFinPeriodoDevengo, calculo.BaseHorasExtraNormales,
                calculo.BaseHorasExtraEstructurales, calculo.BaseHorasComplementarias, calculo.HorasComplementariasTotal, !AjustadoA30Dias || calculo.Ficha.DatosContrato.ContratoTiempoParcial);
            // The hours stored here are summed by GetHorasTrabajadasTiempoParcialTramos for later
            // periods, so the payslip's running total of part-time hours stays consistent.
            tramo.HorasTiempoParcial = horaConContratoTiempoParcialAux;

            // BCCSinPPE stays unrounded only on a 30-day-adjusted period's closing segment; every
            // other segment gets it rounded.
            if (AjustadoA30Dias && this.FechaFin == tramo.FechaFin)
            {
                tramo.BCCSinPPE = bccSinPPE;
            }
            else
            {
                tramo.BCCSinPPE = bccSinPPE.Redondear();
            }

            return tramo;
        }

        /// <summary>
        /// Este método calcula y setea las horas con contrato tiempo parcial y verifica si existen tramos.
        /// Si existen inserta las horas por tramos.
        /// entonces totalHorasTParcial devuelve total de horas cotizadas del tipo contrato Tiempo Parcial sin los tramos y con los tramos si es que tiene.
        /// y el resultado devuelve el total de horas cotizadas del tipo contrato Tiempo Parcia con tramos y sin tramos.
        /// </summary>
        public decimal GetHorasTrabajadasTiempoParcialTramos(CalculoNominaBase calculo, decimal horasTrabajadasAux, ref decimal totalHorasTParcial)
        {
            // A working input from 0 to 1 is raised to 1 and flagged, so a later cap that leaves
            // nothing can still take one hour from another segment.
            decimal horasTrabajadas = horasTrabajadasAux;
            bool menoroIgualA1 = false;
            if (horasTrabajadas >= 0 && horasTrabajadas <= 1)
            {
                horasTrabajadas = 1;
                menoroIgualA1 = true;
            }

            // Without payslip segments, a period matching the calculation's start and end day
            // numbers takes all quoted hours; only the Day components are compared, not months.
            if (calculo.Nomina.Tramos == null)
            {
                if (calculo.FechaFin.Day == this.FechaFin.Day && calculo.FechaInicio.Day == this.FechaInicio.Day)
                {
                    horasTrabajadas = totalHorasTParcial;
                }
                else if (calculo.Nomina.Tramos == null || calculo.Nomina.Tramos.Count == 0)
                {
                    // Otherwise hours are recomputed for the period, less sick-leave hours, scaled
                    // by the worked share of a partial ERE and rounded up.
                    horasTrabajadas = calculo.ObtenerHorasTrabajadas(FechaInicio, FechaFin, false);
                    decimal horasBajaTrabajadas = calculo.ObtenerHorasBajaTrabajadas(FechaInicio, FechaFin);
                    horasTrabajadas = horasTrabajadas - horasBajaTrabajadas;

                    horasTrabajadas = horasTrabajadas * calculo.GetPorcentajeEreParcialTrabajado(this.FechaInicio, this.FechaFin);
                    horasTrabajadas = horasTrabajadas.RedondearCeiling();
                }
            }
            else if (calculo.Nomina.Tramos != null)
            {
                // Hours already given to segments of the payslip, with null treated as 0 through
                // Safe.
                var sumaHorasTiempoParcial = calculo.Nomina.Tramos.Sum(x => x.HorasTiempoParcial).Safe();

                // Partial-strike periods take their hours from the strike variation and skip the
                // capping below.
                if (this.Variacion is VariacionDiaYHora && ((VariacionDiaYHora)this.Variacion).Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial)
                {
                    horasTrabajadas = ((VariacionDiaYHora)this.Variacion).GetHorasTrabajadasConHuelgaParcial(this, calculo);
                }
                else if (sumaHorasTiempoParcial + horasTrabajadas > totalHorasTParcial)
                {
                    // Caps hours to what is left of the total: 80 total with 60 already used turns
                    // a 30-hour period into 20.
                    horasTrabajadas = totalHorasTParcial - sumaHorasTiempoParcial;
                    // Nothing left and the input was only one hour or less, so one hour is moved
                    // from the first segment holding more than one hour.
                    if (horasTrabajadas <= 0 && menoroIgualA1)
                    {
                        var tramoConHorasMayor1 = calculo.Nomina.Tramos.Where(x => x.HorasTiempoParcial > 1).FirstOrDefault();
                        if (tramoConHorasMayor1 != null)
                        {
                            // That segment's BCC and BCP are rescaled by (h-1)/h and rounded; at
                            // 40 hours, BCC 1000 becomes 975.
                            var horasAux = tramoConHorasMayor1.HorasTiempoParcial.Safe() - 1;
                            tramoConHorasMayor1.BCC = (tramoConHorasMayor1.BCC.Safe() * horasAux / tramoConHorasMayor1.HorasTiempoParcial.Safe()).Redondear();
                            tramoConHorasMayor1.BCP = (tramoConHorasMayor1.BCP.Safe() * horasAux / tramoConHorasMayor1.HorasTiempoParcial.Safe()).Redondear();
                            tramoConHorasMayor1.HorasTiempoParcial = horasAux;
                            tramoConHorasMayor1.BCCSinPPE = (tramoConHorasMayor1.BCCSinPPE.Safe() * horasAux / tramoConHorasMayor1.HorasTiempoParcial.Safe()).Redondear();
                        }
                    }
                }
                else if (sumaHorasTiempoParcial + horasTrabajadas < totalHorasTParcial)
                {
                    // A shortfall is added only on the calculation's last alta period, so the
                    // hours of all segments end up equal to the total.
                    if (calculo.EsUltimoPeriodoDeAlta(FechaInicio, FechaFin))
                    {
                        horasTrabajadas = totalHorasTParcial - sumaHorasTiempoParcial;
                    }
                }
            }

            // The result is never below 1 hour.
            horasTrabajadas = horasTrabajadas <= 0 ? 1 : horasTrabajadas;

            // A zero total paired with a one-hour result is raised to 1, so the caller divides by
            // 1 rather than skipping the base as zero.
            totalHorasTParcial = totalHorasTParcial == 0 && horasTrabajadas == 1 ? horasTrabajadas : totalHorasTParcial;            
            return horasTrabajadas;
        }

        /// <summary>
        /// Only the latest-starting segment of this period can receive the 30-day adjustment; with
        /// no segments nothing happens.
        /// </summary>
        internal void AjustarTramoA30Dias(CalculoNominaBase calculo)
        {
            if (Tramos == null || Tramos.Count() == 0)
            {
                return;
            }

            var tramoAAjustar = Tramos.OrderBy(x => x.FechaInicio).LastOrDefault();

            AjustarTramoA30Dias(calculo, tramoAAjustar);
        }

        internal void AjustarTramoA30Dias(CalculoNominaBase calculo, Tramo tramoAAjustar)
        {
            // Applies only when the period is adjusted and the segment closes the period, so a
            // segment ending earlier keeps its real days.
            if (AjustadoA30Dias && tramoAAjustar != null && this.FechaFin == tramoAAjustar.FechaFin)
            {
                tramoAAjustar.AjustarA30Dias(DiasDeAjuste, calculo);
            }
        }

        /// <summary>
        /// The day count combines FechaInicio's year with FechaFin's month, and a 30-day month
        /// returns at once, leaving earlier values in place.
        /// </summary>
        internal void AjustarA30Dias(bool ajustar)
        {
            var diasDelMes = DateTime.DaysInMonth(FechaInicio.Year, FechaFin.Month);

            if (diasDelMes == 30)
            {
                return;
            }

            // A 31-day month gives -1; February gives +2, or +1 in a leap year.
            if (diasDelMes > 30)
            {
                var diasQueSobran = diasDelMes - 30;
                DiasDeAjuste = (diasQueSobran * -1);
            }

            if (diasDelMes < 30)
            {
                var diasQueFaltan = 30 - diasDelMes;
                DiasDeAjuste = diasQueFaltan;
            }

            // With ajustar false the correction is computed and then discarded as 0, and
            // AjustadoA30Dias is not changed.
            if (ajustar)
            {
                AjustadoA30Dias = true;
            }
            else
            {
                DiasDeAjuste = 0;
            }
        }

        /// <summary>
        /// Bonus days inside this period: the bonus resolves its own dates for the calculation and
        /// DiasBonificacion clips them to the period. diasEre picks the non-worked side of a
        /// partial ERE instead of the worked side.
        /// </summary>
        internal decimal DiasBonificados(BonificacionTrabajador bonificacion, CalculoNominaBase calculoNominaBase, bool diasEre = false)
        {
            if (bonificacion == null)
            {
                // Both arguments are checked for null before the bonus dates are resolved.
                throw new ArgumentNullException("bonificacion");
            }

            if (calculoNominaBase == null)
            {
                throw new ArgumentNullException("calculoNominaBase");
            }

            var fechaInicio = bonificacion.FechaInicio(calculoNominaBase);
            var fechaFin = bonificacion.FechaFin(calculoNominaBase);

            return DiasBonificacion(calculoNominaBase, fechaInicio, fechaFin, diasEre);
        }

        /// <summary>
        /// Hour counterpart of DiasBonificados, for part-time bonuses, with the same null checks
        /// and date resolution.
        /// </summary>
        internal decimal HorasBonificadas(BonificacionTrabajador bonificacion, CalculoNominaBase calculoNominaBase, bool diasEre = false)
        {
            if (bonificacion == null)
            {
                throw new ArgumentNullException("bonificacion");
            }

            if (calculoNominaBase == null)
            {
                throw new ArgumentNullException("calculoNominaBase");
            }

            var fechaInicio = bonificacion.FechaInicio(calculoNominaBase);
            var fechaFin = bonificacion.FechaFin(calculoNominaBase);

            return HorasBonificacion(calculoNominaBase, fechaInicio, fechaFin, diasEre);
        }

        internal decimal DiasBonificados(CalculoNominaBase calculoNominaBase)
        {
            if (calculoNominaBase == null)
            {
                throw new ArgumentNullException("calculoNominaBase");
            }

            // Without a bonus the calculation's whole range is clipped to this period.
            return DiasBonificacion(calculoNominaBase, calculoNominaBase.FechaInicio, calculoNominaBase.FechaFin, false);
        }


        /// <summary>
        /// Counts days of the given range that fall inside the period and applies the same day
        /// rules as segment building, so bonus days match segment days.
        /// </summary>
        private decimal DiasBonificacion(CalculoNominaBase calculoNominaBase
            , DateTime fechaInicio, DateTime fechaFin, bool diasEre = false)
        {
            var fechaInicioCorregida = fechaInicio;
            var fechaFinCorregida = fechaFin;

            // The range is clipped to the period on both ends, and its end is moved to the end of
            // that day.
            if (fechaInicioCorregida < FechaInicio)
            {
                fechaInicioCorregida = FechaInicio;
            }

            if (fechaFinCorregida > FechaFin)
            {
                fechaFinCorregida = FechaFin;
            }

            fechaFinCorregida = fechaFinCorregida.EndOfDay();

            decimal diasTranscurridos = 0;
            // Real-day and internship contracts count only their listed days; working-time
            // distribution contracts use the calculation's count; all others count calendar days.
            if (calculoNominaBase.EsCalculoCotizacionJornadasReales
                || calculoNominaBase.AplicaTrabajadorPracticasNoRemuneradas())
            {
                diasTranscurridos = fechaInicioCorregida.TotalDaysConJornadaRealPracticas(fechaFinCorregida, calculoNominaBase.VariacionDiasJornadasRealesPracticas.Dias);
            }
            else if (calculoNominaBase.AplicaCalculoImporteMensualDistribucionJornada())
            {
                diasTranscurridos = calculoNominaBase.ObtenerDiasConDistribucionJornada(fechaInicioCorregida, fechaFinCorregida);
            }
            else
            {
                diasTranscurridos = fechaInicioCorregida.TotalDays(fechaFinCorregida);
            }

            // The 30-day correction is added only when the bonus runs to the period's end, so a
            // count of 22 with DiasDeAjuste -1 becomes 21.
            if (AjustadoA30Dias && fechaFin.EndOfDay() >= this.FechaFin)
            {
                diasTranscurridos = diasTranscurridos + DiasDeAjuste;
            }

            // With a partial ERE in the calculation the count is replaced by its worked part, or
            // by its non-worked part when diasEre is true.
            if (calculoNominaBase.DiasEreParcial > 0)
            {
                if (!diasEre)
                {
                    diasTranscurridos = calculoNominaBase.GetDiasEreParcialTrabajado(diasTranscurridos, fechaInicioCorregida, fechaFinCorregida, null);
                }
                else
                {
                    diasTranscurridos = calculoNominaBase.GetDiasEreParcialNoTrabajado(diasTranscurridos, fechaInicioCorregida, fechaFinCorregida, null);
                }
            }


            return diasTranscurridos;
        }

        /// <summary>
        /// Prorates the part-time hours stored on this period's segments by the share of days the
        /// bonus covers, and returns 0 when no segment has part-time hours.
        /// </summary>
        private decimal HorasBonificacion(CalculoNominaBase calculoNominaBase
            , DateTime fechaInicio, DateTime fechaFin, bool diasEre = false)
        {
            var fechaInicioCorregida = fechaInicio;
            var fechaFinCorregida = fechaFin;

            if (fechaInicioCorregida < FechaInicio)
            {
                fechaInicioCorregida = FechaInicio;
            }

            if (fechaFinCorregida > FechaFin)
            {
                fechaFinCorregida = FechaFin;
            }

            fechaFinCorregida = fechaFinCorregida.EndOfDay();

            decimal horasTranscurridas = 0;
            // Calendar days of the clipped range, without the special day modes DiasBonificacion
            // uses.
            decimal diasTranscurridos = fechaInicioCorregida.TotalDays(fechaFinCorregida);

            decimal horasTiempoParcialPeriodo = 0;
            decimal diasRealesTranscurridosPeriodo = 0;

            // Tramos must already be filled by GenerarTramos; with null Tramos the result is 0.
            if (this.Tramos != null)
            {
                foreach (var item in this.Tramos)
                {
                    horasTiempoParcialPeriodo += item.HorasTiempoParcial.Safe();
                    diasRealesTranscurridosPeriodo += item.FechaInicio.TotalDays(item.FechaFin);
                }
            }

            if (horasTiempoParcialPeriodo > 0 && diasRealesTranscurridosPeriodo > 0)
            {
                // When segments span from the period start to month end, exceed the bonus days,
                // and equal the month length, the divisor becomes 30. For a 31-day month, 80 hours
                // and a 10-day bonus give 80*10/30 = 26.67.
                if (diasRealesTranscurridosPeriodo > diasTranscurridos && diasRealesTranscurridosPeriodo == this.FechaInicio.TotalDays(this.FechaInicio.EndOfMonth()))
                {
                    if (this.FechaInicio.EndOfMonth().Day == diasRealesTranscurridosPeriodo)
                    {
                        diasRealesTranscurridosPeriodo = 30;
                    }
                }

                // The cast to int truncates toward zero, so 26.67 becomes 26, while 80 hours over
                // 30 days with a 15-day bonus gives 40. A positive-hour period always returns at
                // least 1.
                horasTranscurridas = (int)((horasTiempoParcialPeriodo * diasTranscurridos) / diasRealesTranscurridosPeriodo);
                if (horasTranscurridas == 0)
                {
                    horasTranscurridas = 1;
                }
            }

            return horasTranscurridas;
        }

        /// <summary>
        /// Copies type, bases and INSS benefits from the other-situation segment at index into the
        /// ref arguments. When the list is null or empty every ref value is left unchanged.
        /// </summary>
        internal void GetTramoParcialOtrasSituaciones(IEnumerable<Tramo> tramosOtrasSituaciones
            , int index, decimal diasEreParcialTrabajadoDelPeriodo
            , ref TipoTramoEnum tipoTramoParcial
            , ref decimal bccTrabajado
            , ref decimal bcpTrabajado
            , ref decimal? prestacionINSSAccidente
            , ref decimal? prestacionINSSEnfermedad
            , ref decimal bccSinPPE
            , bool esCalculoTiempoParcial)
        {
            if (tramosOtrasSituaciones != null && tramosOtrasSituaciones.Count() > 0)
            {
                // The index is not checked; the list indexer throws ArgumentOutOfRangeException
                // when it is out of range.
                var tramo = tramosOtrasSituaciones.ToList()[index];
                tipoTramoParcial = tramo.TipoTramo;

                // Full-time segments with days scale their bases to the worked ERE days; for
                // example BCC 900 over 30 days with 10 worked gives 300.
                if (tramo.Dias.Safe() > 0 && !esCalculoTiempoParcial)
                {
                    bccTrabajado = tramo.BCC.Safe() * diasEreParcialTrabajadoDelPeriodo / tramo.Dias.Safe();
                    bccSinPPE = tramo.BCCSinPPE.Safe() * diasEreParcialTrabajadoDelPeriodo / tramo.Dias.Safe();
                    bcpTrabajado = tramo.BCP.Safe() * diasEreParcialTrabajadoDelPeriodo / tramo.Dias.Safe();
                }
                else
                {
                    // Part-time segments, or segments with no days, keep their whole bases, since
                    // part-time amounts were already prorated by hours.
                    bccTrabajado = tramo.BCC.Safe();
                    bccSinPPE = tramo.BCCSinPPE.Safe();
                    bcpTrabajado = tramo.BCP.Safe();
                }

                // Benefits are copied unscaled.
                prestacionINSSAccidente = tramo.PrestacionINSSAccidente;
                prestacionINSSEnfermedad = tramo.PrestacionINSSEnfermedad;
            }
        }

        /// <summary>
        /// Builds a partial ERE segment whose days are the non-worked plus worked ERE days and
        /// whose worked bases are BCC/BCP. The non-worked bases go in BCCParcial/BCPParcial.
        /// </summary>
        internal Tramo CrearTramoTrabajadoYParcial(TipoTramoEnum tipoTramo, PeriodoCalculoNomina periodo, CalculoNominaBase calculo
            , decimal diasParcialDelPeriodo, decimal diasParcialTrabajadoDelPeriodo, TipoTramoEnum tipoTramoParcial
            , decimal? coeficienteEreParcial, decimal horasTrabajadas, decimal bccTrabajado, decimal bcpTrabajado
            , decimal bccNoTrabajado, decimal bcpNoTrabajado, decimal? prestacionINSSAccidente, decimal? prestacionINSSEnfermedad, decimal bccSinPPE)
        {
            // The first day argument undoes the 30-day correction, so 30 days with DiasDeAjuste -1
            // become 31, while the second keeps the adjusted 30.
            var tramo = TramosFactory.CrearTramo(calculo.Centro, periodo.FechaInicio, periodo.FechaFin, diasParcialDelPeriodo + diasParcialTrabajadoDelPeriodo + (periodo.AjustadoA30Dias ? -periodo.DiasDeAjuste: 0)
                , diasParcialDelPeriodo + diasParcialTrabajadoDelPeriodo, bccTrabajado, bcpTrabajado, null, null, null, TipoLiquidacionEnum.L00, tipoTramo, calculo.FechaInicioPeriodoDevengo, calculo.FechaFinPeriodoDevengo, horasTrabajadas,
                0, calculo.BaseHorasExtraEstructurales, calculo.BaseHorasComplementarias, calculo.HorasComplementariasTotal, 0, true, tipoTramoParcial, 0, 0, 0);

            // Worked and non-worked days are stored apart so NormalizacionTramosOtrasSituaciones
            // can later split them across segments.
            tramo.CoeficienteEREParcial = coeficienteEreParcial;
            tramo.DiasCotizadosParcialTrabajado = diasParcialTrabajadoDelPeriodo;
            tramo.DiasCotizadosParcial = diasParcialDelPeriodo;
            tramo.BCCParcial = bccNoTrabajado;
            tramo.BCPParcial = bcpNoTrabajado;
            tramo.PrestacionINSSAccidente = prestacionINSSAccidente;
            tramo.PrestacionINSSEnfermedad = prestacionINSSEnfermedad;
            tramo.HorasTiempoParcial = horasTrabajadas;
            tramo.BCCSinPPE = bccSinPPE.Redondear();

            // Multi-employment unemployment, FOGASA and training bases copy the rounded BCP, under
            // the same percentage conditions as GenerarTramoDeAlta.
            if (tramo.BCP != null)
            {
                if (calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo)
                {
                    if (calculo.AplicaCotizacionDesempleo())
                    {
                        tramo.BaseDesempleoPluriempleo = tramo.BCP.Value.Redondear();
                    }
                }

                if (calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo)
                {
                    if (calculo.AplicaCotizacionFondoGarantiaSocial())
                    {
                        tramo.BaseFOGASAPluriempleo = tramo.BCP.Value.Redondear();
                    }
                }

                if (calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo)
                {
                    if (calculo.AplicaCotizacionFormacionProfesional())
                    {
                        tramo.BaseFormacionProfesionalPluriempleo = tramo.BCP.Value.Redondear();
                    }
                }
            }

            // The non-worked counterparts copy the rounded BCCParcial, the common contingencies
            // base, not BCPParcial.
            if (tramo.BCCParcial != null)
            {
                if (calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo)
                {
                    if (calculo.AplicaCotizacionDesempleo())
                    {
                        tramo.BaseDesempleoPluriempleoParcial = tramo.BCCParcial.Value.Redondear();
                    }
                }

                if (calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo)
                {
                    if (calculo.AplicaCotizacionFondoGarantiaSocial())
                    {
                        tramo.BaseFOGASAPluriempleoParcial = tramo.BCCParcial.Value.Redondear();
                    }
                }

                if (calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo)
                {
                    if (calculo.AplicaCotizacionFormacionProfesional())
                    {
                        tramo.BaseFormacionProfesionalPluriempleoParcial = tramo.BCCParcial.Value.Redondear();
                    }
                }
            }

            return tramo;
        }

        /// <summary>
        /// Realigns partial ERE segments with the other-situation segments covering the same
        /// period. Dates are taken from those segments, worked and non-worked days are split among
        /// them, bases are scaled to each share, and small positive rounding excesses are trimmed
        /// from the first segment.
        /// </summary>
        internal void NormalizacionTramosOtrasSituaciones(List<Tramo> result, decimal diasEreParcialDelPeriodo
            , decimal diasEreParcialTrabajadoDelPeriodo, IEnumerable<Tramo> tramosOtrasSituaciones, CalculoNominaBase calculo)
        {
            // Both lists need at least two segments; the indexers throw otherwise.
            var tramoParcial1 = result[0];
            var tramoParcial2 = result[1];
            // A missing third segment is replaced by a new Tramo that is never put into result, so
            // writes to it are discarded.
            var tramoParcial3 = result.Count > 2 ? result[2] : new Tramo();

            var tramoOtrasSituacionesParcial1 = tramosOtrasSituaciones.ToList()[0];
            var tramoOtrasSituacionesParcial2 = tramosOtrasSituaciones.ToList()[1];
            var tramoOtrasSituacionesParcial3 = tramosOtrasSituaciones.Count() > 2 ? tramosOtrasSituaciones.ToList()[2] : new Tramo();

            // Each segment takes the dates of the matching other-situation segment.
            tramoParcial1.FechaInicio = tramoOtrasSituacionesParcial1.FechaInicio;
            tramoParcial1.FechaFin = tramoOtrasSituacionesParcial1.FechaFin;

            tramoParcial2.FechaInicio = tramoOtrasSituacionesParcial2.FechaInicio;
            tramoParcial2.FechaFin = tramoOtrasSituacionesParcial2.FechaFin;

            tramoParcial3.FechaInicio = tramoOtrasSituacionesParcial3.FechaInicio;
            tramoParcial3.FechaFin = tramoOtrasSituacionesParcial3.FechaFin;

            // Worked days come from the matching other-situation segment. The last real segment
            // takes the remainder, so worked days add up to diasEreParcialTrabajadoDelPeriodo.
            tramoParcial1.DiasCotizadosParcialTrabajado = tramoOtrasSituacionesParcial1.DiasCotizados.Safe();

            tramoParcial2.DiasCotizadosParcialTrabajado = result.Count != 2 
                ? tramoOtrasSituacionesParcial2.DiasCotizados.Safe() 
                : (diasEreParcialTrabajadoDelPeriodo - (tramoParcial1.DiasCotizadosParcialTrabajado));

            tramoParcial3.DiasCotizadosParcialTrabajado = result.Count != 3
                ? tramoOtrasSituacionesParcial3.DiasCotizados.Safe()
                : (diasEreParcialTrabajadoDelPeriodo - (tramoParcial1.DiasCotizadosParcialTrabajado + tramoParcial2.DiasCotizadosParcialTrabajado));

            // coefEre is the non-worked share of the ERE days. With 10 non-worked and 20 worked
            // days, coefEre is 1/3 and coefTrab 2/3.
            var coefEre = diasEreParcialDelPeriodo + diasEreParcialTrabajadoDelPeriodo > 0 ? diasEreParcialDelPeriodo / (diasEreParcialDelPeriodo + diasEreParcialTrabajadoDelPeriodo) : 0;
            var coefTrab = decimal.One - (coefEre);

            // Non-worked days follow the worked days at the same ratio: 12 worked days give 12 *
            // (1/3) / (2/3) = 6, rounded.
            tramoParcial1.DiasCotizadosParcial = (tramoParcial1.DiasCotizadosParcialTrabajado.Safe() * coefEre / coefTrab).Redondear();

            // The last real segment gets the remaining non-worked days: 10 - 6 = 4 in the example,
            // so the split adds up exactly.
            tramoParcial2.DiasCotizadosParcial = result.Count != 2 ? (tramoParcial2.DiasCotizadosParcialTrabajado.Safe() * coefEre / coefTrab).Redondear() : (diasEreParcialDelPeriodo - (tramoParcial1.DiasCotizadosParcial));

            tramoParcial3.DiasCotizadosParcial = result.Count != 3 ? (tramoParcial3.DiasCotizadosParcial.Safe() * coefEre).Redondear() : (diasEreParcialDelPeriodo - (tramoParcial1.DiasCotizadosParcial + tramoParcial2.DiasCotizadosParcial));

            // Each segment's total days, and its Dias, become its worked plus non-worked days.
            tramoParcial1.DiasCotizados = tramoParcial1.DiasCotizadosParcial + tramoParcial1.DiasCotizadosParcialTrabajado;
            tramoParcial1.Dias = tramoParcial1.DiasCotizados;

            tramoParcial2.DiasCotizados = tramoParcial2.DiasCotizadosParcial + tramoParcial2.DiasCotizadosParcialTrabajado;
            tramoParcial2.Dias = tramoParcial2.DiasCotizados;

            tramoParcial3.DiasCotizados = tramoParcial3.DiasCotizadosParcial + tramoParcial3.DiasCotizadosParcialTrabajado;
            tramoParcial3.Dias = tramoParcial3.DiasCotizados;

            // Non-worked bases are scaled by the segment's share of ERE days: BCCParcial 1000 with
            // 6 of 10 days gives 600.
            tramoParcial1.BCCParcial = (tramoParcial1.BCCParcial / diasEreParcialDelPeriodo * tramoParcial1.DiasCotizadosParcial).Safe().Redondear();
            tramoParcial1.BCPParcial = (tramoParcial1.BCPParcial / diasEreParcialDelPeriodo * tramoParcial1.DiasCotizadosParcial).Safe().Redondear();

            tramoParcial2.BCCParcial = (tramoParcial2.BCCParcial / diasEreParcialDelPeriodo * tramoParcial2.DiasCotizadosParcial).Safe().Redondear();
            tramoParcial2.BCPParcial = (tramoParcial2.BCPParcial / diasEreParcialDelPeriodo * tramoParcial2.DiasCotizadosParcial).Safe().Redondear();

            tramoParcial3.BCCParcial = (tramoParcial3.BCCParcial / diasEreParcialDelPeriodo * tramoParcial3.DiasCotizadosParcial).Safe().Redondear();
            tramoParcial3.BCPParcial = (tramoParcial3.BCPParcial / diasEreParcialDelPeriodo * tramoParcial3.DiasCotizadosParcial).Safe().Redondear();

            // Only full-time calculations rescale worked bases by days, and only when there are
            // worked ERE days to divide by.
            if (!calculo.Ficha.EsCalculoTiempoParcial)
            {
                if (diasEreParcialTrabajadoDelPeriodo > 0)
                {
                    tramoParcial1.BCC = (tramoParcial1.BCC.Safe() / diasEreParcialTrabajadoDelPeriodo * tramoParcial1.DiasCotizadosParcialTrabajado).Safe().Redondear();
                    tramoParcial1.BCP = (tramoParcial1.BCP.Safe() / diasEreParcialTrabajadoDelPeriodo * tramoParcial1.DiasCotizadosParcialTrabajado).Safe().Redondear();
                    tramoParcial1.BCCSinPPE = (tramoParcial1.BCCSinPPE.Safe() / diasEreParcialTrabajadoDelPeriodo * tramoParcial1.DiasCotizadosParcialTrabajado).Safe().Redondear();
                }

                if (diasEreParcialTrabajadoDelPeriodo > 0)
                {
                    tramoParcial2.BCC = (tramoParcial2.BCC.Safe() / diasEreParcialTrabajadoDelPeriodo * tramoParcial2.DiasCotizadosParcialTrabajado).Safe().Redondear();
                    tramoParcial2.BCP = (tramoParcial2.BCP.Safe() / diasEreParcialTrabajadoDelPeriodo * tramoParcial2.DiasCotizadosParcialTrabajado).Safe().Redondear();
                    tramoParcial2.BCCSinPPE = (tramoParcial2.BCCSinPPE.Safe() / diasEreParcialTrabajadoDelPeriodo * tramoParcial2.DiasCotizadosParcialTrabajado).Safe().Redondear();
                }

                if (diasEreParcialTrabajadoDelPeriodo > 0)
                {
                    tramoParcial3.BCC = (tramoParcial3.BCC.Safe() / diasEreParcialTrabajadoDelPeriodo * tramoParcial3.DiasCotizadosParcialTrabajado).Safe().Redondear();
                    tramoParcial3.BCP = (tramoParcial3.BCP.Safe() / diasEreParcialTrabajadoDelPeriodo * tramoParcial3.DiasCotizadosParcialTrabajado).Safe().Redondear();
                    tramoParcial3.BCCSinPPE = (tramoParcial3.BCCSinPPE.Safe() / diasEreParcialTrabajadoDelPeriodo * tramoParcial3.DiasCotizadosParcialTrabajado).Safe().Redondear();
                }
            }

            //Redondeos
            var diferenciaPorRedondeoTramo1 = (calculo.Nomina != null && calculo.Nomina.Tramos != null ? calculo.Nomina.Tramos.Where(x => x.TipoTramo == tramoParcial1.TipoTramo).Sum(x => x.BCCParcial).Safe() : 0)
                + tramoParcial1.BCCParcial.Safe() + tramoParcial2.BCCParcial.Safe() + tramoParcial3.BCCParcial.Safe() - calculo.BCCDiasEre;

            // A positive excess of up to 0.03 over the calculation's ERE BCC is treated as
            // rounding and trimmed from the first segment. Earlier payslip segments of the same
            // type count toward the sum; for example 1000.02 against 1000.00 trims 0.02, while
            // shortfalls are left alone.
            if (diferenciaPorRedondeoTramo1 <= 0.03m && diferenciaPorRedondeoTramo1 > 0)
            {
                tramoParcial1.BCCParcial = tramoParcial1.BCCParcial - diferenciaPorRedondeoTramo1;
            }

            // Same trim for the professional contingencies base against the calculation's ERE BCP.
            var diferenciaPorRedondeoTramo2 = (calculo.Nomina != null && calculo.Nomina.Tramos != null ? calculo.Nomina.Tramos.Where(x => x.TipoTramo == tramoParcial1.TipoTramo).Sum(x => x.BCPParcial).Safe() : 0)
                + tramoParcial1.BCPParcial.Safe() + tramoParcial2.BCPParcial.Safe() + tramoParcial3.BCPParcial.Safe() - calculo.BCPDiasEre;

            if (diferenciaPorRedondeoTramo2 <= 0.03m && diferenciaPorRedondeoTramo2 > 0)
            {
                tramoParcial1.BCPParcial = tramoParcial1.BCPParcial - diferenciaPorRedondeoTramo2;
            }

            // With IT benefits, worked BCC and BCP are checked against the IT totals for all days,
            // matching earlier segments by TipoTramoParcial.
            if (calculo.CalculoPrestacionesIT != null)
            {
                var diferenciaPorRedondeoTramo1Parcial = (calculo.Nomina != null && calculo.Nomina.Tramos != null ? calculo.Nomina.Tramos.Where(x => x.TipoTramoParcial == tramoParcial1.TipoTramoParcial).Sum(x => x.BCC).Safe() : 0)
                   + tramoParcial1.BCC.Safe() + tramoParcial2.BCC.Safe() + tramoParcial3.BCC.Safe() - calculo.CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;

                // Only an excess in (0, 0.03] is trimmed, again from the first segment.
                if (diferenciaPorRedondeoTramo1Parcial <= 0.03m && diferenciaPorRedondeoTramo1Parcial > 0)
                {
                    tramoParcial1.BCC = tramoParcial1.BCC - diferenciaPorRedondeoTramo1Parcial;
                }

                // The same check for BCP against the IT professional total.
                var diferenciaPorRedondeoTramo2Parcial = (calculo.Nomina != null && calculo.Nomina.Tramos != null ? calculo.Nomina.Tramos.Where(x => x.TipoTramoParcial == tramoParcial1.TipoTramoParcial).Sum(x => x.BCP).Safe() : 0)
                    + tramoParcial1.BCP.Safe() + tramoParcial2.BCP.Safe() + tramoParcial3.BCP.Safe() - calculo.CalculoPrestacionesIT.BCPIncapacidadTemporalPorTodosLosDias;

                if (diferenciaPorRedondeoTramo2Parcial <= 0.03m && diferenciaPorRedondeoTramo2Parcial > 0)
                {
                    tramoParcial1.BCP = tramoParcial1.BCP - diferenciaPorRedondeoTramo2Parcial;
                }
            }
        }
    }
}
