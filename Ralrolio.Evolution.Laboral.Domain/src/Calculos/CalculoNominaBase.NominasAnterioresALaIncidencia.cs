/*
 * Gathers a worker's earlier payroll records, arrears, bonus arrears and L90 settlement segments
 * that fall in a window of months before a leave or other incidence, and adds up vacation, ERE and
 * remaining days over a date range. Each public ...AlInicioDeLaBaja method picks the effective
 * leave date from the VariacionPeriodoIT. It may raise the month count to 12 and decides whether
 * to move the window one more month back, then hands off to a per-kind query. Every query asks
 * GetPeriodosAlInicioDeLaInicidencia for the same window. That method also pulls the window start
 * forward to a contract start when the current Ficha was duplicated for a new hiring or for
 * changed contract conditions. All of these methods read the Trabajador, Ficha and
 * RepositoryFactory members of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Specifications;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Builds the reference window from a leave and returns that worker's payroll records
        /// inside it, in date order.
        /// </summary>
        public IEnumerable<Nomina> ObtenerNominasAnterioresAlInicioDeLaBaja(VariacionPeriodoIT variacion, int numMeses)
        {
            // FechaBaja is used for a relapse, when there is no FechaBajaInicial, or when both
            // fall on the same day. Otherwise FechaBajaInicial is used, so a continued leave
            // measures its window from its initial leave date.
            DateTime fechaBaja = variacion.Recaida.HasValue && variacion.Recaida.Value || variacion.FechaBajaInicial == null || variacion.FechaBajaInicial.Value.StartOfDay() == variacion.FechaBaja.StartOfDay()
               ? variacion.FechaBaja : variacion.FechaBajaInicial.HasValue ? variacion.FechaBajaInicial.Value : variacion.FechaBaja;

            // When AplicaRDL2_2023 holds, the caller's numMeses is ignored and a 12-month window
            // is used.
            return ObtenerNominasAnterioresAlInicioDeLaIncidencia(fechaBaja, AplicaRDL2_2023(variacion) ? 12 : numMeses, AplicaMesPrevioBajaMaternidadTiempoParcialFijosDisc(variacion));
        }
        
        /// <summary>
        /// Can be called directly with any incidence date. The month shift defaults to off, so
        /// plain callers get the unshifted window.
        /// </summary>
        public IEnumerable<Nomina> ObtenerNominasAnterioresAlInicioDeLaIncidencia(DateTime fechaIncidencia, int numMeses, bool aplicaMesPrevioBajaMaternidad = false)
        {
            DateTime inicioMesAnteriorALaIncidencia, finMesAnteriorALaIncidencia;

            GetPeriodosAlInicioDeLaInicidencia(fechaIncidencia, numMeses, out inicioMesAnteriorALaIncidencia, out finMesAnteriorALaIncidencia, aplicaMesPrevioBajaMaternidad);

            // Payroll records come from the specification for the current Trabajador within the
            // window, sorted by FechaInicio and materialized with ToList.
            return RepositoryFactory.GetAllMatching(NominaSpecification.GetNominasByDateAndTrabajador(Trabajador, inicioMesAnteriorALaIncidencia, finMesAnteriorALaIncidencia)).OrderBy(x => x.FechaInicio).ToList();
        }

        public IEnumerable<Atraso> ObtenerAtrasosAnterioresAlInicioDeLaBaja(VariacionPeriodoIT variacion, int numMeses)
        {
            // Same effective-date choice as for payroll records, so every kind of record shares
            // one window.
            DateTime fechaBaja = variacion.Recaida.HasValue && variacion.Recaida.Value || variacion.FechaBajaInicial == null || variacion.FechaBajaInicial.Value.StartOfDay() == variacion.FechaBaja.StartOfDay()
               ? variacion.FechaBaja : variacion.FechaBajaInicial.HasValue ? variacion.FechaBajaInicial.Value : variacion.FechaBaja;

            return ObtenerAtrasosAnterioresAlInicioDeLaIncidencia(fechaBaja, AplicaRDL2_2023(variacion) ? 12 : numMeses, AplicaMesPrevioBajaMaternidadTiempoParcialFijosDisc(variacion));
        }

        /// <summary>
        /// Returns arrears items of the current worker whose own date range overlaps the reference
        /// window.
        /// </summary>
        private IEnumerable<Atraso> ObtenerAtrasosAnterioresAlInicioDeLaIncidencia(DateTime fechaIncidencia, int numMeses, bool aplicaMesPrevioBajaMaternidad)
        {
            DateTime inicioMesAnteriorALaIncidencia, finMesAnteriorALaIncidencia;

            GetPeriodosAlInicioDeLaInicidencia(fechaIncidencia, numMeses, out inicioMesAnteriorALaIncidencia, out finMesAnteriorALaIncidencia, aplicaMesPrevioBajaMaternidad);

            // Headers are preselected when their exercise year matches the year of either window
            // end. Their Atrasos are then flattened and kept when they start on or before the
            // window end and end on or after its start. Example: a window from 01/11 to 31/01
            // keeps headers from both years.
            return RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == Trabajador.Id
                                                                      && (x.Ejercicio == inicioMesAnteriorALaIncidencia.Year ||
                                                                          x.Ejercicio == finMesAnteriorALaIncidencia.Year)).SelectMany(x => x.Atrasos)
                                    .Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnteriorALaIncidencia).ToList();
        }

        public IEnumerable<Atraso> ObtenerBonusAnterioresAlInicioDeLaBaja(VariacionPeriodoIT variacion, int numMeses)
        {
            DateTime fechaBaja = variacion.Recaida.HasValue && variacion.Recaida.Value || variacion.FechaBajaInicial == null || variacion.FechaBajaInicial.Value.StartOfDay() == variacion.FechaBaja.StartOfDay()
                   ? variacion.FechaBaja : variacion.FechaBajaInicial.HasValue ? variacion.FechaBajaInicial.Value : variacion.FechaBaja;

            return ObtenerBonusAnterioresAlInicioDeLaIncidencia(fechaBaja, AplicaRDL2_2023(variacion) ? 12 : numMeses, AplicaMesPrevioBajaMaternidadTiempoParcialFijosDisc(variacion));
        }

        private IEnumerable<Atraso> ObtenerBonusAnterioresAlInicioDeLaIncidencia(DateTime fechaIncidencia, int numMeses, bool aplicaMesPrevioBajaMaternidad)
        {
            DateTime inicioMesAnteriorALaIncidencia, finMesAnteriorALaIncidencia;

            GetPeriodosAlInicioDeLaInicidencia(fechaIncidencia, numMeses, out inicioMesAnteriorALaIncidencia, out finMesAnteriorALaIncidencia, aplicaMesPrevioBajaMaternidad);

            // Same as arrears, but the year test uses the Bonus PeriodoDevengo and the items
            // returned are the bonus's Atrasos.
            return RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == Trabajador.Id
                                                                && (x.PeriodoDevengo.Year == inicioMesAnteriorALaIncidencia.Year ||
                                                                    x.PeriodoDevengo.Year == finMesAnteriorALaIncidencia.Year)).SelectMany(x => x.Atrasos)
                                    .Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnteriorALaIncidencia).ToList();
        }

        public IEnumerable<Tramo> ObtenerComplementariasAnterioresAlInicioDeLaBaja(VariacionPeriodoIT variacion, int numMeses)
        {
            DateTime fechaBaja = variacion.Recaida.HasValue && variacion.Recaida.Value || variacion.FechaBajaInicial == null || variacion.FechaBajaInicial.Value.StartOfDay() == variacion.FechaBaja.StartOfDay()
                ? variacion.FechaBaja : variacion.FechaBajaInicial.HasValue ? variacion.FechaBajaInicial.Value : variacion.FechaBaja;

            return ObtenerComplementariasAnterioresAlInicioDeLaIncidencia(fechaBaja, AplicaRDL2_2023(variacion) ? 12 : numMeses, AplicaMesPrevioBajaMaternidadTiempoParcialFijosDisc(variacion));
        }

        private IEnumerable<Tramo> ObtenerComplementariasAnterioresAlInicioDeLaIncidencia(DateTime fechaIncidencia, int numMeses, bool aplicaMesPrevioBajaMaternidad)
        {
            DateTime inicioMesAnteriorALaIncidencia, finMesAnteriorALaIncidencia;

            GetPeriodosAlInicioDeLaInicidencia(fechaIncidencia, numMeses, out inicioMesAnteriorALaIncidencia, out finMesAnteriorALaIncidencia, aplicaMesPrevioBajaMaternidad);

            // Only L90 segments of the worker that overlap the window are kept; they are returned
            // in repository order, unsorted.
            return RepositoryFactory.GetAll<Tramo>().Where(x => x.Trabajador.Id == Trabajador.Id
                                                                   && x.FechaInicio <= finMesAnteriorALaIncidencia
                                                                   && x.FechaFin >= inicioMesAnteriorALaIncidencia
                                                                   && x.TipoLiquidacion == TipoLiquidacionEnum.L90).ToList();
        }

        /// <summary>
        /// Obtiene los periodos en los que el trabajador estuvo activo correspondientes a los 'numMeses' meses anteriores al inicio
        /// del periodo de la incidencia recibida, entendiendo que el Mes-1 es aquel que contiene un número de días de periodo en alta superior al resto de meses.
        /// Si el trabajador contiene una Duplicación + NoCalculoVariaciones(AltaContrato) + Duplicación
        /// los periodos se calculan a partir del mes de la primera duplicación.
        /// Ej:
        /// Comprueba - Duplicado al 15/03/####
        /// Contrato 03/03/#### - 15/03/####(Baja) - 16/03/####(Alta) - 25/05/####(Baja)
        /// Comprueba - Duplicado con fecha efecto 16/05/#### (NoCalculaAltaContrato - Duplicación con fecha efecto 25 Maio ####)
        /// Contrato 24/05/#### - 25/05/####(Baja) - 26/05/####(Alta) - 15/07/####(Baja)
        /// Comprueba
        /// Imaginemos que la incidencia a liquidar es IT con periodo 26/05/#### - 15/07/####
        /// ID_Ficha	Num Fig   Actual	RazonDuplicacion	Ejercicio	DiasCotiza	ULA_DiasCotiza	ULA_CauD.Unif	ULA_CauDIndf	ULA_Bsmc	ULA_Bsmc_Horas	BaseCotDec	IT_BaseCotizacion	IT_Promedio	CIS	
        ///    59	    1	 0	 Duplicacion	        ####	90	90	62079,000	101534,000	0,000	0,000	3209,000	3209,000	402,607	
        ///    60	    2	 0	 NoCalculaAltaContrato  ####	75	75	62079,000	101534,000	0,000	0,000	0,000	0,000	0,000	
        ///    61	    3	 1	 Duplicacion	        ####	NULL	NULL	62079,000	101534,000	0,000	0,000	0,000	0,000	0,000	
        /// </summary>
        private void GetPeriodosAlInicioDeLaInicidencia(DateTime fechaIncidencia, int numMeses, out DateTime inicioMesAnteriorALaIncidencia, out DateTime finMesAnteriorALaIncidencia, bool aplicaMesPrevioBajaMaternidad)
        {
            // mesAnterior pushes the window start one extra month back when the previous-month
            // rule applies.
            var mesAnterior = aplicaMesPrevioBajaMaternidad ? -1 : 0;

            // With numMeses 0 the window runs from the first of the incidence month to the end of
            // the day before the incidence, and the shift is ignored. Otherwise it starts on the
            // first of the month numMeses months back, plus one more month when shifted. Example:
            // incidence 10/06 with numMeses 3 and no shift gives 01/03 to 31/05.
            inicioMesAnteriorALaIncidencia = numMeses == 0 ? fechaIncidencia.StartOfMonth() : fechaIncidencia.AddMonths((numMeses * -1) + mesAnterior).StartOfMonth();
            finMesAnteriorALaIncidencia = numMeses == 0 ? fechaIncidencia.AddDays(-1).EndOfDay() : fechaIncidencia.StartOfMonth().AddDays(-1).EndOfDay();
            // When shifted, the end also moves back one month, so the window still spans numMeses
            // months. The example above with the shift gives 01/02 to 30/04.
            if (aplicaMesPrevioBajaMaternidad && numMeses != 0)
            {
                finMesAnteriorALaIncidencia = fechaIncidencia.AddMonths(-1).StartOfMonth().AddDays(-1).EndOfDay();
            }
            // For a Ficha duplicated as a new hiring, the window never starts before the contract
            // FechaAlta, which must have a value here.
            if (Ficha.RazonDuplicacion.HasValue && Ficha.RazonDuplicacion == RazonDuplicacionEnum.NuevaContratacion)
            {
                if (inicioMesAnteriorALaIncidencia < Ficha.DatosContrato.FechaAlta.Value.StartOfDay())
                {
                    inicioMesAnteriorALaIncidencia = Ficha.DatosContrato.FechaAlta.Value.StartOfDay();
                }
            }
            else if (Ficha.RazonDuplicacion.HasValue && Ficha.RazonDuplicacion == RazonDuplicacionEnum.VariacionCondicionesContrato)
            {
                // For changed contract conditions, the Fichas from the window start to the end of
                // the incidence day are checked for a break in the chain. A gap needs at least two
                // Fichas.
                var fichasPeriodo = Trabajador.GetFichasDelPeriodo(inicioMesAnteriorALaIncidencia, fechaIncidencia.EndOfDay());
                if (fichasPeriodo.Count > 1)
                {
                    // Sorting by descending Numero puts the highest-numbered Ficha first, so each
                    // pair compares a Ficha with the next lower one.
                    fichasPeriodo = fichasPeriodo.OrderByDescending(x => x.Numero).ToList();

                    // Recorremos las fichas y comprobamos que sean de períodos consecutivos
                    var esPeriodoConsecutivo = true;
                    // The loop ends at the first broken pair, so only the break nearest the
                    // highest-numbered Ficha moves the start.
                    for (int i = 0; i < fichasPeriodo.Count && esPeriodoConsecutivo; i++)
                    {
                        if (i + 1 < fichasPeriodo.Count)
                        {
                            // Two Fichas are linked when they share EsCalculoTiempoParcial and the
                            // higher one's FechaAlta is the day after the lower one's FechaBaja. A
                            // missing FechaAlta or FechaBaja counts as broken. Example: a baja on
                            // 15/03 followed by an alta on 16/03 is linked.
                            esPeriodoConsecutivo = esPeriodoConsecutivo && fichasPeriodo[i].EsCalculoTiempoParcial == fichasPeriodo[i + 1].EsCalculoTiempoParcial &&
                                                   (fichasPeriodo[i].DatosContrato.FechaAlta.HasValue && fichasPeriodo[i + 1].DatosContrato.FechaBaja.HasValue &&
                                                   fichasPeriodo[i].DatosContrato.FechaAlta.Value.AddDays(-1).StartOfDay() == fichasPeriodo[i + 1].DatosContrato.FechaBaja.Value.StartOfDay());

                            // Si no son de períodos consecutivos (no existe más de 24h de hueco entre una ficha y la siguiente), recalculamos la fecha de inicio
                            // a la última ficha donde si que exista hueco más de 24h con la siguiente
                            if (!esPeriodoConsecutivo)
                            {
                                // The start can only move later, to the FechaAlta of the
                                // higher-numbered Ficha of the broken pair, which must have a
                                // value.
                                if (inicioMesAnteriorALaIncidencia < fichasPeriodo[i].DatosContrato.FechaAlta.Value.StartOfDay())
                                {
                                    inicioMesAnteriorALaIncidencia = fichasPeriodo[i].DatosContrato.FechaAlta.Value.StartOfDay();
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the reference window is moved one extra month back before the leave.
        /// </summary>
        public bool AplicaMesPrevioBajaMaternidadTiempoParcialFijosDisc(VariacionPeriodoIT variacion)
        {
            // Starts true for a maternity/paternity leave from the first cut-off date in the code,
            // whenever AplicaRDL2_2023 holds, or for a part-time Ficha with a leave from the later
            // cut-off date.
            bool aplicaRDL2_2021 = (variacion.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad) && variacion.FechaBaja >= new DateTime(2023, 1, 1)
                                   || AplicaRDL2_2023(variacion) ||
                                   (Ficha.EsCalculoTiempoParcial && variacion.FechaBaja >= new DateTime(2025, 4, 1));

            if (Ficha.RazonDuplicacion == null || Ficha.RazonDuplicacion == RazonDuplicacionEnum.NuevaContratacion)
                if (Ficha.DatosContrato.FechaAlta.Value.StartOfMonth() == variacion.FechaBaja.StartOfMonth().AddMonths(-1))
                    aplicaRDL2_2021 = false;

                // Neither if has braces, so this return runs whatever the conditions above decide.
                return aplicaRDL2_2021;
        }

        public bool AplicaRDL2_2023(VariacionPeriodoIT variacion)
        {
            // Requires a maternity/paternity leave on or after the cut-off date, plus one of two
            // Ficha kinds. The first is a part-time Ficha. The second is an agrarian-regime Ficha
            // on real-days contribution whose DiasCotizados are below
            // NUM_MAX_JORNADAS_REALES_COTIZACION, both read through this instance as
            // CalculoNominaRegimenAgrario.
            return variacion.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad 
                   && variacion.FechaBaja >= new DateTime(2023,05,17) // Fecha de entrada en vigor del RDL02/2023
                   && (Ficha.EsCalculoTiempoParcial ||
                      (Ficha.HasRegimenAgrario && Ficha.EsCotizacionPorJornadasReales && ((ICalculoNomina)this as CalculoNominaRegimenAgrario).DiasCotizados < ((ICalculoNomina)this as CalculoNominaRegimenAgrario).NUM_MAX_JORNADAS_REALES_COTIZACION));
        } 

        private int GetMesesCalculados(IEnumerable<Sueldo> sueldos)
        {
            // Counts distinct month numbers of FechaInicio and ignores the year, so January of two
            // different years counts once.
            return sueldos.Select(x => x.FechaInicio.Month).Distinct().Count();
        }

        private int GetDiasNaturalesMesesCalculados(IEnumerable<Sueldo> sueldos)
        {
            // Adds TotalDays for each Sueldo, measured from the start of its first day to the end
            // of its last day.
            return sueldos.Select(x => new { fechaInicio = x.FechaInicio, fechaFin = x.FechaFin })
                    .Sum(x => DateTimeExtensions.TotalDays(x.fechaInicio.StartOfDay(), x.fechaFin.EndOfDay()));
        }

        /// <summary>
        /// Returns the days in the range minus ERE days and minus strike days from
        /// ObtenerSumaDeHuelgaTotal.
        /// </summary>
        internal decimal ObtenerSumaDiasAltaPeriodoVacaciones(DateTime fechaInicio, DateTime fechaFinal)
        {
            var diasAltaPeriodo = DateTimeExtensions.TotalDays(fechaInicio, fechaFinal);

            decimal diasEre = ObtenerSumaDeDiasEreTotal(fechaInicio, fechaFinal);

            decimal diasHuelga = ObtenerSumaDeHuelgaTotal(fechaInicio, fechaFinal);

            // Example: a range worth 30 days with 4 ERE days and 2 strike days gives 24.
            return diasAltaPeriodo - diasEre - diasHuelga;
        }

        internal decimal ObtenerSumaDeVacacionesDisfrutadas(DateTime fechaInicio, DateTime fechaFinal)
        {
            var retVal = default(decimal);

            // Variations come from Fichas not flagged to compute the settlement at their leave
            // date, plus the current Ficha whatever its flag.
            var variacionesDias = Trabajador.Fichas
                                            .Where(x => !x.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja || x.Id == Ficha.Id)
                                            .ToList()
                                            .SelectMany(x => x.Variaciones)
                                            .ToList();

            // With no variations the sum stays zero.
            if (variacionesDias != null && variacionesDias.Count() > 0)
            {
                // Year and month are bounded together, so a range that crosses a year boundary,
                // such as 11/2023 to 02/2024, includes every month in between.
                retVal = variacionesDias.OfType<VariacionDiaYHora>().Where(v => v.Tipo == TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo
                                        && v.Anyo * 100 + v.Mes >= fechaInicio.Year * 100 + fechaInicio.Month
                                        && v.Anyo * 100 + v.Mes <= fechaFinal.Year * 100 + fechaFinal.Month)
                                        .ToList()
                                        .Sum(x => x.TotalDias);
            }

            return retVal;
        }

        internal decimal ObtenerSumaDeDiasEreTotal(DateTime fechaInicio, DateTime fechaFinal)
        {
            var retVal = default(decimal);

            var variacionesDias = Trabajador.Fichas
                                            .Where(x => !x.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja || x.Id == Ficha.Id)
                                            .ToList()
                                            .SelectMany(x => x.Variaciones)
                                            .ToList();

            if (variacionesDias != null && variacionesDias.Count() > 0)
            {
                // Month keys preselect the ERE variations, so a range starting on 15/03 still
                // takes the whole March variation. Each Dias entry then counts only when its Fecha
                // passes Between for the range and its Cantidad is exactly 100. The result is a
                // count of such days, not a sum of Cantidad.
                retVal = variacionesDias.OfType<VariacionDiaYHora>().Where(v => v.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo
                                        && v.Anyo * 100 + v.Mes >= fechaInicio.Year * 100 + fechaInicio.Month
                                        && v.Anyo * 100 + v.Mes <= fechaFinal.Year * 100 + fechaFinal.Month)
                                        .ToList()
                                        .SelectMany(x => x.Dias)
                                        .Count(x => x.Fecha.Between(fechaInicio, fechaFinal) && x.Cantidad == 100);
            }

            return retVal;
        }
    }
}
