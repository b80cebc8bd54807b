/*
 * A variation for back pay owed during proceedings ("salarios de tramitación"). Aplicar registers
 * the variation with the calculation. It then adds a calculation period whose start and end are
 * the variation's own dates clipped to the calculation range by EvaluarInicio and EvaluarFin.
 * GenerarTramos turns such a period into a single tramo. Its contribution bases are the
 * calculation's bases prorated by the days in the period. The variation also keeps a lazily
 * created list of regulatory bases. Callers can look up an entry from that list by date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    public class VariacionSalariosTramitacion : VariacionBase
    {
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }

        public DateTime FechaDevengo { get; set; }

        public virtual IList<BaseReguradoraSalariosTramitacion> BasesReguladoras { get; protected set; }

        public override InternalValidationResult Validar()
        {
            throw new NotSupportedException();
        }

        public override void Aplicar(CalculoNominaBase calculo)
        {
            calculo.WithSalariosTramitacion(this);
           
            calculo.AnyadirPeriodo(this.PeriodoBaja(calculo));
        }

        private PeriodoCalculoNomina PeriodoBaja(CalculoNominaBase calculo)
        {
            DateTime evaluarInicio = this.EvaluarInicio(calculo);
            DateTime evaluarFin = this.EvaluarFin(calculo);
            var periodo = new PeriodoCalculoNomina { FechaInicio = evaluarInicio, FechaFin = evaluarFin, Variacion = this };
            
            return periodo;
        }

        /// <summary>
        /// Days start from the period length. Actual-working-days contribution or working-time
        /// distribution, when either applies, replaces that count. Only the replaced count is used
        /// for prorating; periodo.Dias is still passed separately to the tramo.
        /// </summary>
        public override IEnumerable<Tramo> GenerarTramos(PeriodoCalculoNomina periodo, CalculoNominaBase calculo)
        {
            decimal dias = periodo.Dias;

            if (calculo.EsCalculoCotizacionJornadasReales)
                dias = periodo.FechaInicio.TotalDaysConJornadaRealPracticas(periodo.FechaFin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            else if (calculo.AplicaCalculoImporteMensualDistribucionJornada())
                dias = calculo.ObtenerDiasConDistribucionJornada(periodo.FechaInicio, periodo.FechaFin);

            decimal bcc = 0;
            decimal bccSinPPE = 0;

            // When common contingencies do not apply, both bases stay at 0, so the prorating below
            // yields 0.
            if(calculo.AplicaContingenciasComunes())
            {
                bcc = calculo.BCCDiasAlta;
                bccSinPPE = calculo.BCCSinPPE;
            }

            // The base is prorated per contributed day. For example, 3000 / 30 days × 10 days =
            // 1000. If DiasCotizadosAlta is 0, decimal division throws DivideByZeroException.
            bcc = bcc / calculo.DiasCotizadosAlta * dias;
            bccSinPPE = bccSinPPE / calculo.DiasCotizadosAlta * dias;

            decimal bcp = 0;

            if(calculo.AplicaContingenciasProfesionalesTramo())
            {
                bcp = calculo.BCPDiasAlta;
            }

            bcp = bcp / calculo.DiasCotizadosAlta * dias;

            // The tramo is built with liquidation type L02 and the SalariosTramitacion tramo type,
            // and uses the calculation's accrual period dates.
            Tramo nuevoTramo = TramosFactory.CrearTramo(calculo.Centro, periodo.FechaInicio, periodo.FechaFin, periodo.Dias, 
                dias, bcc, bcp, null, null, null, TipoLiquidacionEnum.L02, TipoTramoEnum.SalariosTramitacion, calculo.FechaInicioPeriodoDevengo, calculo.FechaFinPeriodoDevengo,
                0, 0, 0, 0, 0, 0, true);

            // Part-time hours are rounded up, while BCCSinPPE below is rounded with Redondear. The
            // bcc passed to the factory is not rounded here.
            nuevoTramo.HorasTiempoParcial = calculo.ObtenerHorasTrabajadas(periodo.FechaInicio, periodo.FechaFin, false).RedondearCeiling();

            nuevoTramo.BCCSinPPE = bccSinPPE.Redondear();

            return new List<Tramo> { nuevoTramo };
        }

        public override Tramo ModificarTramo(PeriodoCalculoNomina periodo, CalculoNominaBase calculo, Tramo tramo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Diario calculations return the raw day count between the clipped dates. For monthly
        /// calculations, a period covering the whole month is normalised to 30 days. A full
        /// February of 28 days gives 30, and a full 31-day month also gives 30. Partial months, and
        /// 30-day months, return the raw count. The month is taken from the start date.
        /// </summary>
        internal decimal NumDias(CalculoNominaBase calculo)
        {
            DateTime fechaInicioBaja = this.EvaluarInicio(calculo);
            DateTime fechaFinBaja = this.EvaluarFin(calculo);

            decimal dias = fechaInicioBaja.TotalDays(fechaFinBaja);

            if (calculo.TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
                return dias;

            //Calculo standard nómina mensual
            int diasMes = DateTime.DaysInMonth(fechaInicioBaja.Year, fechaInicioBaja.Month);
            if (diasMes == dias) 
            {
                if (diasMes > 30)
                {
                    int Dif30 = diasMes - 30;
                    return diasMes - Dif30;
                }

                if (diasMes < 30)
                {
                    int Dif30 = 30 - diasMes;
                    return diasMes + Dif30;
                }
            }
            return dias;
        }

        /// <summary>
        /// The helper's out value replaces the initial calculo.FechaFin. The variation's own end
        /// wins only if it is earlier than calculo.FechaFin, not earlier than the helper's date.
        /// The result is extended to the end of the day.
        /// </summary>
        private DateTime EvaluarFin(CalculoNominaBase calculo)
        {
            DateTime fechaFinBaja = calculo.FechaFin;
            DiasCalculoNominaHelper.EvaluarFechaFinValida(calculo.Ficha.DatosContrato, calculo.FechaFin, out fechaFinBaja);
            if (FechaFin < calculo.FechaFin)
            {
                fechaFinBaja = FechaFin;
            }
            return fechaFinBaja.EndOfDay();
        }

        /// <summary>
        /// The variation's start replaces the helper's date whenever it is on or after
        /// calculo.FechaInicio.
        /// </summary>
        private DateTime EvaluarInicio(CalculoNominaBase calculo)
        {
            DateTime fechaInicioBaja = calculo.FechaInicio;
            DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(calculo.Ficha.DatosContrato, calculo.FechaInicio, out fechaInicioBaja);
            if (FechaInicio >= calculo.FechaInicio)
            {
                fechaInicioBaja = FechaInicio;
            }
            return fechaInicioBaja;
        }

        /// <summary>
        /// The last day of the accrual month, at the end of the day. For example, a FechaDevengo of
        /// 15 March gives 1 March, then 1 April, then 31 March at the end of the day.
        /// </summary>
        public DateTime FinPeriodoDevengo
        {
            get
            {
                var fechaFinPeriodoDevengoImporteMes = this.InicioPeriodoDevengo;
                fechaFinPeriodoDevengoImporteMes = fechaFinPeriodoDevengoImporteMes.AddMonths(1);
                return fechaFinPeriodoDevengoImporteMes.AddDays(-1).EndOfDay();
            }
        }

        public DateTime InicioPeriodoDevengo
        {
            get { return new DateTime(FechaDevengo.Year, FechaDevengo.Month, 1); }
        }

        /// <summary>
        /// Fin is stored at the end of the day, so the containment test in ObtenerBasesDelPeriodo
        /// covers the whole final day. Duplicate or overlapping ranges are not rejected.
        /// </summary>
        public void AnyadirBaseReguladora(DateTime fechaInicio, DateTime fechaFin, decimal importeBruto, 
            decimal bcc, decimal bcp, decimal brdcc, decimal brdcp, decimal brdHorasExtra)
        {
            if (this.BasesReguladoras == null)
                this.BasesReguladoras = new List<BaseReguradoraSalariosTramitacion>();

            var nuevaBase = new BaseReguradoraSalariosTramitacion
            {
                Inicio = fechaInicio,
                Fin = fechaFin.EndOfDay(),
                ImporteBruto = importeBruto,
                BCC = bcc,
                BCP = bcp,
                BRDCC = brdcc,
                BRDCP = brdcp,
                BRDHorasExtra = brdHorasExtra
            };

            this.BasesReguladoras.Add(nuevaBase);

        }

        /// <summary>
        /// Returns the first base, in insertion order, whose range fully contains both dates.
        /// Returns null when no base has been added or none matches.
        /// </summary>
        internal BaseReguradoraSalariosTramitacion ObtenerBasesDelPeriodo(DateTime fechaInicio, DateTime fechaFin)
        {
            if (this.BasesReguladoras == null)
                return null;

            return this.BasesReguladoras.FirstOrDefault(x => fechaInicio >= x.Inicio && fechaFin <= x.Fin);
        }
    }
}
