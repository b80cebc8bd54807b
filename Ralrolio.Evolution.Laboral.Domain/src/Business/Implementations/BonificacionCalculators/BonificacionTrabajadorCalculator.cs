using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators
{
    /// <summary>
    /// Results live in public mutable properties, so one instance carries state for a single
    /// payroll calculation; nothing here resets the day counters between calls.
    /// </summary>
    public abstract class BonificacionTrabajadorCalculator : IBonificacionTrabajadorCalculator
    {
        #region Propiedades

        /// <summary>
        /// The worker bonus being evaluated; its inner Bonificacion holds the configuration read
        /// below (PorcentajeImporte, CoeficienteMinimoJornada, Discapacitados, BaseMensualMaxima,
        /// BaseJornadaRealMaxima).
        /// </summary>
        private BonificacionTrabajador bonificacion;
        public BonificacionTrabajador Bonificacion
        {
            get { return bonificacion; }
            set { bonificacion = value; }
        }

        /// <summary>
        /// Accumulated by CalculoPeriodosAlta and CalcularPeriodosVacacionesNoDisfrutadas; decimal
        /// because partial IT factors and strike deductions can leave fractions.
        /// </summary>
        private decimal diasAltaBonificados;
        public decimal DiasAltaBonificados
        {
            get { return diasAltaBonificados; }
            set { diasAltaBonificados = value; }
        }

        private decimal diasBajaITBonificados;
        public decimal DiasBajaITBonificados
        {
            get { return diasBajaITBonificados; }
            set { diasBajaITBonificados = value; }
        }

        private decimal diasBajaEREBonificados;
        public decimal DiasBajaEREBonificados
        {
            get { return diasBajaEREBonificados; }
            set { diasBajaEREBonificados = value; }
        }

        /// <summary>
        /// Ratio of bonified to cotized alta units, measured in hours for part-time contracts and
        /// in days otherwise; set by CalculoPeriodosAlta or by the unused-holiday calculation.
        /// </summary>
        private decimal proporcionDiasAlta;

        public decimal ProporcionDiasAlta
        {
            get { return proporcionDiasAlta; }
            set { proporcionDiasAlta = value; }
        }

        /// <summary>
        /// Share of the payroll's IT BCC covered by bonified IT days, set by CalculoPeriodosIT.
        /// </summary>
        private decimal proporcionBCCIT;

        public decimal ProporcionBCCIT
        {
            get { return proporcionBCCIT; }
            set { proporcionBCCIT = value; }
        }

        /// <summary>
        /// Same share for the IT BCP.
        /// </summary>
        private decimal proporcionBCPIT;

        public decimal ProporcionBCPIT
        {
            get { return proporcionBCPIT; }
            set { proporcionBCPIT = value; }
        }

        /// <summary>
        /// Share of the payroll's ERE BCC covered by bonified ERE days, set by CalcularPeriodosERE;
        /// ProporcionBCPERE below is the BCP counterpart.
        /// </summary>
        private decimal proporcionBCCERE;

        public decimal ProporcionBCCERE
        {
            get { return proporcionBCCERE; }
            set { proporcionBCCERE = value; }
        }

        private decimal proporcionBCPERE;

        public decimal ProporcionBCPERE
        {
            get { return proporcionBCPERE; }
            set { proporcionBCPERE = value; }
        }

        #endregion 

        #region Constructores

        public BonificacionTrabajadorCalculator(BonificacionTrabajador bonificacion)
        {
            this.Bonificacion = bonificacion;
        }

        #endregion

        #region Métodos públicos

        public abstract BonificacionNomina CalcularBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo);

        /// <summary>
        /// Derived classes decide which of the period helpers below to call and in what order.
        /// </summary>
        public abstract IBonificacionTrabajadorCalculator CalcularPeriodos(CalculoNominaBase calculoNominaBase, Sueldo sueldo);

        /// <summary>
        /// Conditions are combined with &amp;=, so an override can call this base and add its own
        /// checks; today only the minimum working-coefficient rule is applied.
        /// </summary>
        public virtual bool Aplica(CalculoNominaBase calculoNominaBase,  Sueldo sueldo = null)
        {
            bool aplica = true;
            aplica &= AplicaCoeficienteMinimoJornada(calculoNominaBase);
            return aplica;
        }

        #region Métodos privados

        /// <summary>
        /// Defaults to true and restricts only when the bonus amount code is FM or FD and a
        /// CoeficienteMinimoJornada is configured. A null or zero part-time coefficient is treated
        /// as passing. Otherwise the bonus passes if the coefficient reaches the minimum, the
        /// worker has a disability percentage, or the reduction type allows it. Example: minimum
        /// 0.5 and coefficient 0.4 with neither exception gives false.
        /// </summary>
        private bool AplicaCoeficienteMinimoJornada(CalculoNominaBase calculoNominaBase)
        {
            bool aplica = true;
            if (Bonificacion != null && Bonificacion.Bonificacion.PorcentajeImporte != null)
            {
                if (Bonificacion.Bonificacion.PorcentajeImporte.Codigo == "FM" ||
                    Bonificacion.Bonificacion.PorcentajeImporte.Codigo == "FD")
                {
                    if (Bonificacion.Bonificacion.CoeficienteMinimoJornada != null)
                    {
                        if (calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial != null && calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial != 0)
                        {
                            if (calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial >= Bonificacion.Bonificacion.CoeficienteMinimoJornada ||
                                calculoNominaBase.Ficha.DatosContrato.DatosContratoAfiliacion.PorcentajeMinusvaliaTrabajador > 0 ||
                                calculoNominaBase.Ficha.DatosContrato.DatosContratoAfiliacion.AplicaBonificacionCoeficienteMinimoJornadaPorTipoReduccionJornada())
                            {
                                aplica = true;
                            }
                            else
                            {
                                aplica = false;
                            }
                        }
                        else
                        {
                            aplica = true;
                        }
                    }
                }
            }
            return aplica;
        }

        #endregion

        /// <summary>
        /// For the agrarian regime with a configured cap, the daily normalized BCC is compared with
        /// the cap. Example: BaseMensualMaxima 1500 over DiasMesBases 30 gives 50 a day, while
        /// BCCNormalizada 1200 over 20 cotized days gives 60, so the result is false. Outside that
        /// case, any cotized alta day is enough.
        /// </summary>
        public bool AplicaPeriodoAlta(CalculoNominaBase calculoNominaBase)
        {
            if (calculoNominaBase.EsCalculoNominaRegimenAgrario && Bonificacion != null)
            {
                if (Bonificacion.Bonificacion.BaseMensualMaxima.HasValue || Bonificacion.Bonificacion.BaseJornadaRealMaxima.HasValue)
                {
                    if (Bonificacion.Bonificacion.BaseMensualMaxima.HasValue)
                    {
                        // The monthly cap is checked when contributions are not by real days, or
                        // when alta days reach the real-day maximum; otherwise control falls
                        // through to the real-day cap.
                        if (!calculoNominaBase.EsCalculoCotizacionJornadasReales ||
                            (calculoNominaBase.EsCalculoCotizacionJornadasReales && calculoNominaBase.DiasCotizadosAlta >= (calculoNominaBase as CalculoNominaRegimenAgrario).NUM_MAX_JORNADAS_REALES_COTIZACION))
                        {
                            if (calculoNominaBase.DiasCotizados > 0)
                            {
                                if ((calculoNominaBase.BCCNormalizada / calculoNominaBase.DiasCotizados) <= (Bonificacion.Bonificacion.BaseMensualMaxima.Value / calculoNominaBase.DiasMesBases))
                                {
                                    return true;
                                }
                            }
                            // Once the monthly cap is evaluated, zero cotized days or an exceeded
                            // cap returns false without reaching the general rule below.
                            return false;
                        }
                    }
                    // The real-day cap is per day as is, not divided by DiasMesBases.
                    if (Bonificacion.Bonificacion.BaseJornadaRealMaxima.HasValue && calculoNominaBase.EsCalculoCotizacionJornadasReales)
                    {
                        if (calculoNominaBase.DiasCotizados > 0)
                        {
                            if ((calculoNominaBase.BCCNormalizada / calculoNominaBase.DiasCotizados) <= (Bonificacion.Bonificacion.BaseJornadaRealMaxima.Value))
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                }
            }
            // General rule: cotized alta days, plus base-minimum days only for disability bonuses,
            // must be positive. Example: 0 alta days and 5 base-minimum days with Discapacitados
            // gives 5, so the result is true.
            if (calculoNominaBase.DiasCotizadosAlta + (Bonificacion.Bonificacion.Discapacitados ? calculoNominaBase.DiasCotizadosBaseMinima : 0) > 0) 
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the payroll has cotized IT leave days.
        /// </summary>
        public bool AplicaPeriodoIT(CalculoNominaBase calculoNominaBase)
        {
            if (calculoNominaBase.DiasBajaCotizadosIT > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Either a maternity/paternity leave or a pregnancy-risk leave makes this period type
        /// apply.
        /// </summary>
        public bool AplicaPeriodoMaternidadPaternidadRiesgoEmbarazo(CalculoNominaBase calculoNominaBase)
        {
            return calculoNominaBase.HasBajaPorMaternidadPaternidad || calculoNominaBase.HasBajaPorRiesgoEmbarazo;
        }

        /// <summary>
        /// True only when the payroll records ERE days.
        /// </summary>
        public bool AplicaPeriodoERE(CalculoNominaBase calculoNominaBase)
        {
            if (calculoNominaBase.DiasEre > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the payroll records salarios de tramitación days.
        /// </summary>
        public bool AplicaPeriodoSalariosTramitacion(CalculoNominaBase calculoNominaBase)
        {
            if (calculoNominaBase.DiasSalariosTramitacion > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires an L13 tramo lying wholly inside the bonus window. FechaFin is moved to the end
        /// of its day so a tramo ending on the last day still counts. Then the same agrarian caps
        /// as alta apply, with DiasVacacionesNoDisfrutadas as the divisor.
        /// </summary>
        public bool AplicaPeriodoVacacionesNoDisfrutadas(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            DateTime fechaInicio = this.Bonificacion.FechaInicio(calculoNominaBase, sueldo);
            DateTime fechaFin = this.Bonificacion.FechaFin(calculoNominaBase, sueldo).EndOfDay();
            if (calculoNominaBase.Nomina.Tramos != null)
            {
                if (calculoNominaBase.Nomina.Tramos
                    .Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13)
                    .Any(x => x.FechaInicio.Between(fechaInicio, fechaFin) && x.FechaFin.Between(fechaInicio, fechaFin)))
                {
                    if (calculoNominaBase.EsCalculoNominaRegimenAgrario && Bonificacion != null)
                    {
                        if (Bonificacion.Bonificacion.BaseMensualMaxima.HasValue || Bonificacion.Bonificacion.BaseJornadaRealMaxima.HasValue)
                        {
                            // Unlike AplicaPeriodoAlta, the monthly cap applies here only when
                            // contributions are not by real days, with no exception for reaching
                            // the real-day maximum.
                            if (Bonificacion.Bonificacion.BaseMensualMaxima.HasValue && !calculoNominaBase.EsCalculoCotizacionJornadasReales)
                            {
                                if (calculoNominaBase.DiasVacacionesNoDisfrutadas > 0)
                                {
                                    if ((calculoNominaBase.BCCNormalizada / calculoNominaBase.DiasVacacionesNoDisfrutadas) <= (Bonificacion.Bonificacion.BaseMensualMaxima.Value / calculoNominaBase.DiasMesBases))
                                    {
                                        return true;
                                    }
                                }
                                return false;
                            }
                            if (Bonificacion.Bonificacion.BaseJornadaRealMaxima.HasValue && calculoNominaBase.EsCalculoCotizacionJornadasReales)
                            {
                                if (calculoNominaBase.DiasVacacionesNoDisfrutadas > 0)
                                {
                                    if ((calculoNominaBase.BCCNormalizada / calculoNominaBase.DiasVacacionesNoDisfrutadas) <= (Bonificacion.Bonificacion.BaseJornadaRealMaxima.Value))
                                    {
                                        return true;
                                    }
                                }
                                return false;
                            }
                        }
                    }
                    // Without an agrarian cap, any unused-holiday days are enough.
                    if (calculoNominaBase.DiasVacacionesNoDisfrutadas > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Two locals feed ProporcionDiasAlta. The BCP one is the numerator and grows with each
        /// period. The BCC one is the denominator and is replaced each iteration by a payroll-wide
        /// total, so the last non-absence period sets it.
        /// </summary>
        public void CalculoPeriodosAlta(CalculoNominaBase calculoNominaBase, DateTime fechaInicio, DateTime fechaFin)
        {
            var periodos = calculoNominaBase.ObtenerPeriodosAlta(fechaInicio, fechaFin);
            decimal diasAltaBonificadosTMPBCC = 0;
            decimal diasAltaBonificadosTMPBCP = 0;
            foreach (var periodo in periodos)
            {
                // For non-disability bonuses, unpaid-permit periods add their full days to both
                // the numerator and DiasAltaBonificados, while absence periods add nothing.
                if (periodo.EsPeriodoDeAbsentismoPermisoNoRetribuido && !bonificacion.Bonificacion.Discapacitados)
                {
                    if (periodo.EsPeriodoermisoNoRetribuido)
                    {
                        diasAltaBonificadosTMPBCP += periodo.Dias;
                        this.DiasAltaBonificados += periodo.Dias;
                    }
                    else
                    {
                        // No se suman, de momento, los periodos de periodo de absentismo
                    }
                }
                else
                {
                    decimal diasBonificados = periodo.DiasBonificados(Bonificacion, calculoNominaBase);
                    // A partial IT variation keeps the non-IT share of the days:
                    // PorcentajeITParcial 20 gives a factor of 0.8.
                    decimal porcentajeITParcial = periodo.Variacion != null && periodo.Variacion is VariacionPeriodoIT && (periodo.Variacion as VariacionPeriodoIT).PorcentajeITParcial > 0 ? ((100 - ((periodo.Variacion as VariacionPeriodoIT).PorcentajeITParcial)) / 100) : 1m;
                    // Total-strike days recorded on the variation are subtracted after scaling.
                    // Example: 10 days × 0.8 − 2 strike days = 6 bonified days.
                    decimal diasHuelgaTotalBonificados = periodo.Variacion != null && periodo.Variacion is VariacionDiaYHora && (periodo.Variacion as VariacionDiaYHora).Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal ? ((VariacionDiaYHora)periodo.Variacion).TotalDias : 0;
                    diasBonificados = diasBonificados * porcentajeITParcial - diasHuelgaTotalBonificados;

                    // Part-time payrolls measure the ratio in hours: bonified hours over cotized
                    // hours minus complementary hours rounded up. DiasAltaBonificados still
                    // receives days.
                    if (calculoNominaBase.Ficha.EsCalculoTiempoParcial)
                    {
                        diasAltaBonificadosTMPBCP += periodo.HorasBonificadas(Bonificacion, calculoNominaBase);
                        diasAltaBonificadosTMPBCC = calculoNominaBase.HorasCotizadas - calculoNominaBase.HorasComplementariasTotal.RedondearCeiling();
                    }
                    else
                    {
                        diasAltaBonificadosTMPBCP += diasBonificados;
                        // Full-time denominator: cotized alta days plus total-strike days in this
                        // period, plus base-minimum days for disability bonuses.
                        diasAltaBonificadosTMPBCC = calculoNominaBase.DiasCotizadosAlta + calculoNominaBase.ObtenerSumaDeHuelgaTotal(periodo.FechaInicio, periodo.FechaFin) + (Bonificacion.Bonificacion.Discapacitados ? calculoNominaBase.DiasCotizadosBaseMinima : 0);
                    }
                    this.DiasAltaBonificados += diasBonificados;
                }
            }

            // Both zero gives 0. A non-positive denominator is replaced by 1, otherwise it is
            // rounded first. Example: 15 bonified over 30 cotized gives 0.5.
            if (diasAltaBonificadosTMPBCP == 0 && diasAltaBonificadosTMPBCC == 0)
            {
                this.ProporcionDiasAlta = 0;
            }
            else
            {
                this.ProporcionDiasAlta = diasAltaBonificadosTMPBCP / (diasAltaBonificadosTMPBCC > 0 ? diasAltaBonificadosTMPBCC.Redondear() : 1);
            }
        }

        /// <summary>
        /// Every IT period adds its bonified days to DiasBajaITBonificados, whatever the IT benefit
        /// data. BCC and BCP are then weighted per period as bonified days × the period's IT base /
        /// its cotized leave days, and the totals are divided by the payroll-wide IT bases.
        /// </summary>
        public void CalculoPeriodosIT(CalculoNominaBase calculoNominaBase, DateTime fechaInicio, DateTime fechaFin, IList<TipoSituacionPeriodoEnum> tipoSituacionesPeriodoIT = null)
        {
            var periodos = calculoNominaBase.ObtenerPeriodosIT(fechaInicio, fechaFin, tipoSituacionesPeriodoIT);
            decimal bccAcumulada = 0;
            decimal bcpAcumulada = 0;

            foreach (PeriodoCalculoNomina periodo in periodos)
            {
                this.DiasBajaITBonificados += periodo.DiasBonificados(Bonificacion, calculoNominaBase);

                if (calculoNominaBase.CalculoPrestacionesIT != null)
                {
                    VariacionPeriodoIT variacion = periodo.Variacion as VariacionPeriodoIT;
                    if (variacion == null)
                    {
                        // Falls back to the partial-tramo variation. Periods with no IT variation
                        // have already added their days but contribute no base.
                        variacion = periodo.VariacionTramoParcial as VariacionPeriodoIT;
                        if (variacion == null)
                            continue;
                    }

                    // Without a matching benefit amount, the period adds days but no base.
                    ImporteVariacionIT importePrestacion = calculoNominaBase.CalculoPrestacionesIT.BuscarImportePrestacion(variacion);

                    if (importePrestacion != null)
                    {

                        decimal diasBajaCotizados = variacion.NumDiasBajaCotizados(calculoNominaBase);
                        diasBajaCotizados = diasBajaCotizados == 0 ? 1 : diasBajaCotizados; // Evitar división por cero

                        decimal daisBonificados = periodo.DiasBonificados(Bonificacion, calculoNominaBase);
                        // Here the partial percentage itself scales the days (40 gives 0.4),
                        // unlike the complementary factor used in CalculoPeriodosAlta.
                        decimal porcentajeITParcial = variacion.PorcentajeITParcial > 0 ? (variacion.PorcentajeITParcial / 100) : 1m;
                        daisBonificados *= porcentajeITParcial;  // si la IT es parcial el periodo se calcula a partir del % indicado

                        if (daisBonificados > 0)
                        {
                            // Example: IT BCC 900 over 30 cotized days with 10 bonified days adds
                            // 300 to the BCC total.
                            bccAcumulada += daisBonificados * importePrestacion.BCCIncapacidadTemporal / diasBajaCotizados;
                            bcpAcumulada += daisBonificados * importePrestacion.BCPIncapacidadTemporal / diasBajaCotizados;
                        }
                    }
                }
            }

            // Only a positive accumulated base produces a non-zero share.
            this.ProporcionBCCIT = bccAcumulada > 0 ? bccAcumulada / calculoNominaBase.BCCIncapacidadTemporal : 0;
            this.ProporcionBCPIT = bcpAcumulada > 0 ? bcpAcumulada / calculoNominaBase.BCPIncapacidadTemporal : 0;
        }

        /// <summary>
        /// Only ERE periods overlapping the window whose variation is a
        /// DiasExpedienteRegulacionEmpleo day-and-hour entry contribute. Each one adds its bonified
        /// days and, when tramos exist, a base weighted by those days.
        /// </summary>
        public void CalcularPeriodosERE(CalculoNominaBase calculoNominaBase, DateTime fechaInicio, DateTime fechaFin)
        {
            IEnumerable<PeriodoCalculoNomina> periodos = calculoNominaBase.PeriodosCalculo
                .Where(x => ((x.EsPeriodoDeERETotal || x.EsPeriodoDeEREParcial) && (x.FechaInicio <= fechaFin && x.FechaFin >= fechaInicio)));

            decimal bccAcumulada = 0;
            decimal bcpAcumulada = 0;

            foreach (PeriodoCalculoNomina periodo in periodos)
            {
                if (periodo.Variacion is VariacionDiaYHora)
                {
                    if (periodo.FechaInicio <= fechaFin && periodo.FechaFin >= fechaInicio)
                    {
                        if ((periodo.Variacion as VariacionDiaYHora).Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo)
                        {
                            decimal diasBonificados = periodo.DiasBonificados(Bonificacion, calculoNominaBase, true);
                            this.DiasBajaEREBonificados += diasBonificados;

                            if (calculoNominaBase.Nomina != null && calculoNominaBase.Nomina.Tramos != null)
                            {
                                // Only tramos wholly inside the period and of type ERETotal or
                                // EREParcial_Trabajado are used. Total tramos supply
                                // DiasCotizados, BCC and BCP, while worked-partial tramos supply
                                // the *Parcial fields.
                                List<Tramo> tramosTipoERETotalPeriodo = calculoNominaBase.Nomina.Tramos
                                    .Where(x => x.FechaInicio.Between(periodo.FechaInicio, periodo.FechaFin) && x.FechaFin.Between(periodo.FechaInicio, periodo.FechaFin) && (x.TipoTramo == TipoTramoEnum.ERETotal || x.TipoTramo == TipoTramoEnum.EREParcial_Trabajado))
                                    .ToList();

                                decimal diasCotizadosPeriodo = tramosTipoERETotalPeriodo.Sum(x => x.TipoTramo == TipoTramoEnum.ERETotal ? x.DiasCotizados.Safe() : x.DiasCotizadosParcial.Safe());
                                diasCotizadosPeriodo = diasCotizadosPeriodo == 0 ? 1 : diasCotizadosPeriodo;  // Evitar división por cero

                                decimal bccPeriodoAcumulada = 0;
                                decimal bcpPeriodoAcumulada = 0;
                                foreach (Tramo tramo in tramosTipoERETotalPeriodo)
                                {
                                    if(tramo != null)
                                    {
                                        // Each tramo's base is divided by the combined cotized
                                        // days, so the sum is a daily base for the period.
                                        // Example: BCC 600 over 20 days gives 30 a day, and 10
                                        // bonified days add 300 at the step below.
                                        bccPeriodoAcumulada += (tramo.TipoTramo == TipoTramoEnum.ERETotal ? tramo.BCC.Safe() : tramo.BCCParcial.Safe()) / diasCotizadosPeriodo;
                                        bcpPeriodoAcumulada += (tramo.TipoTramo == TipoTramoEnum.ERETotal ? tramo.BCP.Safe() : tramo.BCPParcial.Safe()) / diasCotizadosPeriodo;
                                    }
                                }

                                bccAcumulada += diasBonificados * bccPeriodoAcumulada;
                                bcpAcumulada += diasBonificados * bcpPeriodoAcumulada;
                            }
                        }
                    }
                }
            }

            // Divided by the payroll's ERE bases; a zero base yields a zero share.
            this.ProporcionBCCERE = calculoNominaBase.BCCDiasEre > 0 ? bccAcumulada / calculoNominaBase.BCCDiasEre : 0;
            this.ProporcionBCPERE = calculoNominaBase.BCPDiasEre > 0 ? bcpAcumulada / calculoNominaBase.BCPDiasEre : 0;
        }

        /// <summary>
        /// Cálculo del numero de dias bonificados en los periodos de vacaciones no disfrutadas y en los periodos de vacaciones no disfrutadas que no estaban en meses completos
        /// </summary>
        /// <param name="calculoNominaBase"></param>
        /// <param name="fechaInicio"></param>
        /// <param name="fechaFin"></param>
        public void CalcularPeriodosVacacionesNoDisfrutadas(CalculoNominaBase calculoNominaBase, DateTime fechaInicio, DateTime fechaFin)
        {
            // Runs only when some tramo is unused holidays. It counts days month by month across
            // the window, then replaces ProporcionDiasAlta and clears every IT and ERE result, so
            // any earlier IT or ERE calculation on this instance is lost.
            if (calculoNominaBase != null && calculoNominaBase.Nomina != null && calculoNominaBase.Nomina.Tramos != null)
            {
                if (calculoNominaBase.Nomina.Tramos.Any(x => x.EsVacacionesNoDisfrutadas))
                {
                    DateTime fechaInicioTMP = fechaInicio;
                    for (int i = fechaInicioTMP.Month; i <= fechaFin.Month; i++)
                    {
                        decimal diasBajaEREBonificados = 0;
                        // In the payroll's own month, days already bonified for the same bonus
                        // code in Nomina.Bonificaciones (alta, leave and ERE) are added, so the
                        // 30-day check below sees the month's total.
                        if (fechaInicioTMP.Month == calculoNominaBase.FechaInicio.Month)
                        {
                            diasBajaEREBonificados = calculoNominaBase.Nomina.Bonificaciones
                                .Where(x => x.Codigo == Bonificacion.Bonificacion.Codigo)
                                .Sum(x => x.DiasAltaBonificados + x.DiasBajaBonificados + x.DiasBajaEREBonificados);
                        }

                        var fechaFinTMP = fechaInicioTMP.EndOfMonth() < fechaFin ? fechaInicioTMP.EndOfMonth() : fechaFin;
                        decimal daysBonificados = fechaInicioTMP.TotalDays(fechaFinTMP) + diasBajaEREBonificados;
                        if (daysBonificados > 30) // Si por el tema de periodos de ERE calculados por meses completos y vacaciones no disfrutadas que a veces caen en domingo el numero de dias bonificados llega a 30.5, le ponemos 30 dias al primer mes (mas adelante se ajustará para que sean 30, es lo normal).
                        {
                            // When over 30, the previously bonified days are dropped and the
                            // month's span minus one is used instead.
                            daysBonificados = fechaInicioTMP.TotalDays(fechaFinTMP) - 1;
                        }
                        this.DiasAltaBonificados += daysBonificados;
                        // Later iterations start on the first day of the following month.
                        fechaInicioTMP = fechaInicioTMP.AddMonths(1).StartOfMonth();
                    }
                    // The proportion divides by the summed cotized days of all unused-holiday
                    // tramos, not only those inside the window.
                    this.ProporcionDiasAlta = this.DiasAltaBonificados == 0 ? 0 : this.DiasAltaBonificados / calculoNominaBase.Nomina.Tramos.Where(x => x.EsVacacionesNoDisfrutadas).Select(x => x.DiasCotizados.Safe()).Sum();
                    this.DiasBajaITBonificados = 0;
                    this.ProporcionBCCIT = 0;
                    this.ProporcionBCPIT = 0;
                    this.DiasBajaEREBonificados = 0;
                    this.ProporcionBCCERE = 0;
                    this.ProporcionBCPERE = 0;
                }
            }
        }

        /// <summary>
        /// Skipped for bonuses whose amount code is P and for non-monthly payrolls. When the three
        /// day counters add up to more than 30, exactly one day is removed, taken from IT first,
        /// then ERE, then alta. Example: 20 alta + 11 IT gives 31, so IT becomes 10; a total of 32
        /// would still end at 31.
        /// </summary>
        public void AjustarPeriodosTiempoParcial(CalculoNominaBase calculoNominaBase)
        {
            if (!(Bonificacion != null && Bonificacion.Bonificacion != null && Bonificacion.Bonificacion.PorcentajeImporte != null
                && Bonificacion.Bonificacion.PorcentajeImporte.Codigo.Safe() == "P"))
            {
                if (calculoNominaBase.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual)
                {
                    if (this.DiasAltaBonificados + this.DiasBajaEREBonificados + this.DiasBajaITBonificados > 30)
                    {
                        if (this.DiasBajaITBonificados > 0)
                        {
                            this.DiasBajaITBonificados -= 1;
                        }
                        else if (this.DiasBajaEREBonificados > 0)
                        {
                            this.DiasBajaEREBonificados -= 1;
                        }
                        else if (this.DiasAltaBonificados > 0)
                        {
                            this.DiasAltaBonificados -= 1;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
