/*
 * Computes day counts for payroll periods: natural days, Sundays, Monday–Saturday or Monday–Friday
 * worked days, days on chosen weekdays, rest days and holidays, and it forwards hour and day
 * accruals to the contract. Most contract-aware entry points first clamp the requested range to
 * the employment span through EvaluarFechaDeInicioValida and EvaluarFechaFinValida. The start
 * moves up to FechaAlta at start of day, and the end moves back to FechaBaja at end of day. The
 * clamped range then goes to a calendar-only counter or to a DatosContrato method. Those wrappers
 * return 0 when the contract or its FechaAlta is missing, while CrearPeriodoAlta throws instead.
 * Counters walk the range one date at a time from midnight of the start date and ask
 * DatosCalendario whether each date is a holiday.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Helpers
{
    public static class DiasCalculoNominaHelper
    {
        /// <summary>
        /// Builds the period in which the contract is active inside [fechaInicio, fechaFin]. The
        /// start is the later of fechaInicio and FechaAlta at start of day, and the end is the
        /// earlier of fechaFin and FechaBaja at end of day. Example: FechaAlta on the 10th, a range
        /// from the 1st to the 31st and FechaBaja on the 20th give the 10th 00:00 to the 20th end
        /// of day. A null contract throws ArgumentNullException, and a missing FechaAlta throws
        /// InvalidOperationException.
        /// </summary>
        public static PeriodoCalculoNomina CrearPeriodoAlta(DatosContrato datosContrato, DateTime fechaInicio, DateTime fechaFin)
        {
            // These initial values are replaced by the out arguments of the two checks below.
            var referenciaInicio = fechaInicio;
            var referenciaFin = fechaFin;
            if (datosContrato == null)
            {
                throw new ArgumentNullException("datosContrato");
            }

            // With the null case already thrown, this fails only when FechaAlta has no value.
            if (!EvaluarFechaDeInicioValida(datosContrato, fechaInicio, out referenciaInicio))
            {
                throw new InvalidOperationException();
            }

            // The contract is known to be non-null here, so this check passes and only clamps the
            // end to FechaBaja.
            if (!EvaluarFechaFinValida(datosContrato, fechaFin, out referenciaFin))
            {
                throw new InvalidOperationException();
            }

            return new PeriodoCalculoNomina
                   {
                       FechaInicio = referenciaInicio.StartOfDay(),
                       FechaFin = referenciaFin.EndOfDay()
                   };
        }
        /// <summary>
        /// Counts dates by stepping from midnight of fechainicio one day at a time until the step
        /// reaches or passes fechaFin, so the time of day of fechaFin decides whether its own date
        /// counts. Example: the 1st at 10:00 to the 3rd at 00:00 gives 2, while the 1st to the 3rd
        /// at 23:59:59 gives 3. Equal inputs give 1, never 0.
        /// </summary>
        public static int ObtenerNumDiasNaturalesEntreFechas(DateTime fechainicio, DateTime fechaFin)
        {
            // A start after the end throws with the translated "FechasNoCoherentes" label; equal
            // values are accepted.
            if (fechainicio > fechaFin)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("FechasNoCoherentes"));
            }

            // The time of day is dropped so that each step lands on a midnight.
            var fechaComparacionInicio = new DateTime(fechainicio.Year, fechainicio.Month, fechainicio.Day, 0, 0, 0);
            var numeroDias = 0;
            while (true)
            {
                numeroDias++;
                fechaComparacionInicio = fechaComparacionInicio.AddDays(1);
                if (fechaComparacionInicio >= fechaFin)
                {
                    break;
                }
            }

            return numeroDias;
        }

        /// <summary>
        /// Clamps the range to the employment span and hands it to the TotalDomingos extension. It
        /// returns 0 when the contract is null or has no FechaAlta. There is no start-after-end
        /// guard here, so that case is left to TotalDomingos.
        /// </summary>
        public static int ObtenerNumDomingosEntreFechas(DatosContrato datosContrato, DateTime fechaInicio, DateTime fechaFin)
        {
            var referenciaInicio = fechaInicio;
            var referenciaFin = fechaFin;

            if (!EvaluarFechaDeInicioValida(datosContrato, fechaInicio, out referenciaInicio))
            {
                return 0;
            }

            if (!EvaluarFechaFinValida(datosContrato, fechaFin, out referenciaFin))
            {
                return 0;
            }

            return referenciaInicio.TotalDomingos(referenciaFin);
        }
        /// <summary>
        /// Contract-aware Monday–Saturday count. It returns 0 for missing contract data, or when
        /// the clamped start passes the clamped end, for example when FechaAlta comes after the end
        /// of the requested period.
        /// </summary>
        public static int ObtenerNumeroDiasDevengadosLunesASabado(DatosContrato datosContrato, DatosCalendario calendario, DateTime fechaInicio, DateTime fechaFin)
        {
            var referenciaInicio = fechaInicio;
            var referenciaFin = fechaFin;

            if (!EvaluarFechaDeInicioValida(datosContrato, fechaInicio, out referenciaInicio))
            {
                return 0;
            }

            if (!EvaluarFechaFinValida(datosContrato, fechaFin, out referenciaFin))
            {
                return 0;
            }

            // The counter's do-while always evaluates its first date, so without this guard an
            // empty span could still count 1.
            if (referenciaInicio > referenciaFin)
            {
                return 0;
            }

            return ObtenerNumeroDiasLunesASabado(calendario, referenciaInicio, referenciaFin);
        }
        /// <summary>
        /// Counts the dates from the start date up to fechaFin that are neither Sunday nor a
        /// holiday in calendario. A date counts while its midnight is &lt;= fechaFin, so an end at
        /// midnight or at end of day both include the last date. Example: Monday the 1st to Sunday
        /// the 7th with a holiday on Wednesday gives 5. A null calendario throws
        /// ArgumentNullException.
        /// </summary>
        public static int ObtenerNumeroDiasLunesASabado(DatosCalendario calendario, DateTime fechaInicio, DateTime fechaFin)
        {
            if (calendario == null)
            {
                throw new ArgumentNullException("calendario");
            }

            var fechaComparacionInicio = new DateTime(fechaInicio.Year, fechaInicio.Month, fechaInicio.Day, 0, 0, 0);
            var numeroDias = 0;
            // The do-while evaluates the start date even when fechaInicio is after fechaFin, so
            // such input yields 0 or 1.
            do
            {
                var dayOfWeek = fechaComparacionInicio.DayOfWeek;
                if (dayOfWeek != DayOfWeek.Sunday && !calendario.EvaluarSiEsUnDiaFestivo(fechaComparacionInicio))
                {
                    numeroDias++;
                }

                fechaComparacionInicio = fechaComparacionInicio.AddDays(1);
            }
            while (fechaComparacionInicio <= fechaFin);

            return numeroDias;
        }
        /// <summary>
        /// Moves the start up to FechaAlta when the contract begins later, then floors it to start
        /// of day. Example: FechaAlta on the 15th at 09:00 with fechaInicio on the 1st gives the
        /// 15th at 00:00, while fechaInicio on the 20th gives the 20th at 00:00. It returns false
        /// with fechaEvaluada left at default(DateTime) when the contract is null or FechaAlta is
        /// missing.
        /// </summary>
        public static bool EvaluarFechaDeInicioValida(DatosContrato datosContrato, DateTime fechaInicio, out DateTime fechaEvaluada)
        {
            fechaEvaluada = default(DateTime);
            if (datosContrato == null)
            {
                return false;
            }

            if (!datosContrato.FechaAlta.HasValue)
            {
                return false;
            }

            fechaEvaluada = fechaInicio;
            if (fechaInicio < datosContrato.FechaAlta.Value)
            {
                fechaEvaluada = datosContrato.FechaAlta.Value;
            }

            fechaEvaluada = fechaEvaluada.StartOfDay();
            return true;
        }

        /// <summary>
        /// Moves the end back to FechaBaja when the termination comes before fechaFin, then pushes
        /// it to end of day. Example: FechaBaja on the 20th with fechaFin on the 31st gives the
        /// 20th at end of day. It fails only on a null contract; a missing FechaBaja keeps
        /// fechaFin.
        /// </summary>
        public static bool EvaluarFechaFinValida(DatosContrato datosContrato, DateTime fechaFin, out DateTime fechaEvaluada)
        {
            fechaEvaluada = default(DateTime);
            if (datosContrato == null)
            {
                return false;
            }
            
            fechaEvaluada = fechaFin;

            // The comparison uses full timestamps, and the end-of-day adjustment is applied after
            // the choice.
            if (datosContrato.FechaBaja != null && datosContrato.FechaBaja.Value < fechaFin)
            {
                fechaEvaluada = datosContrato.FechaBaja.Value;
            }

            fechaEvaluada = fechaEvaluada.EndOfDay();
            return true;
        }
        /// <summary>
        /// Same flow as the Monday–Saturday wrapper: clamp, 0 on missing contract data or an empty
        /// span, then count. Saturdays are also left out here.
        /// </summary>
        public static int ObtenerNumeroDiasDevengadosLunesAViernes(DatosContrato datosContrato, DatosCalendario calendario, DateTime fechaInicio, DateTime fechaFin)
        {
            var referenciaInicio = fechaInicio;
            var referenciaFin = fechaFin;

            if (!EvaluarFechaDeInicioValida(datosContrato, fechaInicio, out referenciaInicio))
            {
                return 0;
            }

            if (!EvaluarFechaFinValida(datosContrato, fechaFin, out referenciaFin))
            {
                return 0;
            }

            if (referenciaInicio > referenciaFin)
            {
                return 0;
            }

            return ObtenerNumeroDiasLunesAViernes(calendario, referenciaInicio, referenciaFin);
        }

        /// <summary>
        /// Counts non-holiday dates from Monday to Friday between the start date and fechaFin
        /// inclusive. Example: Monday the 1st to Sunday the 14th with no holidays gives 10. Unlike
        /// the Monday–Saturday counter, a null calendario does not throw; the condition fails for
        /// every date and the result is 0.
        /// </summary>
        public static int ObtenerNumeroDiasLunesAViernes(DatosCalendario calendario, DateTime fechaInicio, DateTime fechaFin)
        {
            var fechaComparacionInicio = new DateTime(fechaInicio.Year, fechaInicio.Month, fechaInicio.Day, 0, 0, 0);
            var numeroDias = 0;
            do
            {
                var dayOfWeek = fechaComparacionInicio.DayOfWeek;
                if (dayOfWeek != DayOfWeek.Sunday && dayOfWeek != DayOfWeek.Saturday && calendario != null && !calendario.EvaluarSiEsUnDiaFestivo(fechaComparacionInicio))
                {
                    numeroDias++;
                }

                fechaComparacionInicio = fechaComparacionInicio.AddDays(1);
            }
            while (fechaComparacionInicio <= fechaFin);

            return numeroDias;
        }

        /// <summary>
        /// Counts the dates in the range whose weekday flag is set and that are not holidays in
        /// calendario. Each date matches exactly one weekday, so it adds at most 1. Example: only
        /// incluirSabados and incluirDomingo set, Saturday the 6th to Sunday the 14th, no holidays
        /// gives 4. A null calendario gives 0, and the start date is always evaluated once.
        /// </summary>
        public static int ObtenerNumeroDiasDeLaJornadaMenosFestivos(DatosCalendario calendario,
            DateTime fechaInicio,
            DateTime fechaFin,
            bool incluirLunes,
            bool incluirMartes,
            bool incluirMiercoles,
            bool incluirJueves,
            bool incluirViernes,
            bool incluirSabados,
            bool incluirDomingo)
        {
            var fechaComparacionInicio = new DateTime(fechaInicio.Year, fechaInicio.Month, fechaInicio.Day, 0, 0, 0);
            var numeroDias = 0;
            do
            {
                if (incluirLunes && fechaComparacionInicio.DayOfWeek == DayOfWeek.Monday && calendario != null && !calendario.EvaluarSiEsUnDiaFestivo(fechaComparacionInicio))
                {
                    numeroDias++;
                }

                if (incluirMartes && fechaComparacionInicio.DayOfWeek == DayOfWeek.Tuesday && calendario != null && !calendario.EvaluarSiEsUnDiaFestivo(fechaComparacionInicio))
                {
                    numeroDias++;
                }

                if (incluirMiercoles && fechaComparacionInicio.DayOfWeek == DayOfWeek.Wednesday && calendario != null && !calendario.EvaluarSiEsUnDiaFestivo(fechaComparacionInicio))
                {
                    numeroDias++;
                }

                if (incluirJueves && fechaComparacionInicio.DayOfWeek == DayOfWeek.Thursday && calendario != null && !calendario.EvaluarSiEsUnDiaFestivo(fechaComparacionInicio))
                {
                    numeroDias++;
                }

                if (incluirViernes && fechaComparacionInicio.DayOfWeek == DayOfWeek.Friday && calendario != null && !calendario.EvaluarSiEsUnDiaFestivo(fechaComparacionInicio))
                {
                    numeroDias++;
                }

                if (incluirSabados && fechaComparacionInicio.DayOfWeek == DayOfWeek.Saturday && calendario != null && !calendario.EvaluarSiEsUnDiaFestivo(fechaComparacionInicio))
                {
                    numeroDias++;
                }

                if (incluirDomingo && fechaComparacionInicio.DayOfWeek == DayOfWeek.Sunday && calendario != null && !calendario.EvaluarSiEsUnDiaFestivo(fechaComparacionInicio))
                {
                    numeroDias++;
                }

                fechaComparacionInicio = fechaComparacionInicio.AddDays(1);
            }
            while (fechaComparacionInicio <= fechaFin);

            return numeroDias;
        }

        /// <summary>
        /// Clamps the range to the employment span, then delegates to the centro overload. It
        /// returns 0 on missing contract data, and it has no start-after-end guard.
        /// </summary>
        public static int ObtenerNumDiasFestivosCentro(DatosContrato datosContrato, Centro centro, DateTime fechaInicio, DateTime fechaFin, bool incluirSabados, bool incluirDomingos)
        {
            var referenciaInicio = fechaInicio;
            var referenciaFin = fechaFin;

            if (!EvaluarFechaDeInicioValida(datosContrato, fechaInicio, out referenciaInicio))
            {
                return 0;
            }

            if (!EvaluarFechaFinValida(datosContrato, fechaFin, out referenciaFin))
            {
                return 0;
            }

            return ObtenerNumDiasFestivosCentro(centro, referenciaInicio, referenciaFin, incluirSabados, incluirDomingos);
        }

        /// <summary>
        /// Picks the centro calendar for the year of fechaInicio and asks it to count holidays,
        /// with Monday to Friday always included and weekends as flagged. Only the start year's
        /// calendar is used, even when the range runs into the next year. A null centro throws with
        /// the "CalculoNoAsignadoConcepto" label, null DatosCalendarios gives 0, and a missing
        /// calendar for that year throws NoHayCalendarioException.
        /// </summary>
        public static int ObtenerNumDiasFestivosCentro(Centro centro, DateTime fechaInicio, DateTime fechaFin, bool incluirSabados, bool incluirDomingos)
        {
            if (centro == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("CalculoNoAsignadoConcepto"));
            }

            var diasCalendarios = centro.DatosCalendarios;
            if (diasCalendarios == null)
            {
                return 0;
            }

            // If several calendars share the same Ejercicio, the first one in sequence order is
            // used.
            var datosCalendarioConcepto = diasCalendarios.Where(c => c.Ejercicio == fechaInicio.Year).FirstOrDefault();
            if (datosCalendarioConcepto == null)
            {
                throw new NoHayCalendarioException(fechaInicio.Year);
            }

            return datosCalendarioConcepto.ObtenerNumDiasFestivosEntreFechas(fechaInicio, fechaFin, true, true, true, true, true, incluirSabados, incluirDomingos);
        }
        /// <summary>
        /// Counts the master (EsMaestro) holidays within the range whose weekday flag is set. A
        /// calendar of a year the range does not reach gives 0 rather than an error.
        /// </summary>
        public static int ObtenerNumDiasFestivoCalendario(Ralrolio.Evolution.Domain.Entities.Maestros.Calendario calendario, DateTime fechaInicio, DateTime fechaFin,
            bool incluirLunes,
            bool incluirMartes,
            bool incluirMiercoles,
            bool incluirJueves,
            bool incluirViernes,
            bool incluirSabados,
            bool incluirDomingo)
        {
            // A missing calendar throws NoHayCalendarioException here, whereas the ConJornadaReal
            // variant throws InvalidOperationException.
            if (calendario == null)
            {
                throw new NoHayCalendarioException(fechaInicio.Year);
            }

            // The calendar's year must lie between the years of the start and the end. A calendar
            // for the start year still answers a range ending in the next year, but only its own
            // holidays are counted.
            if (calendario.Anyo < fechaInicio.Year || calendario.Anyo > fechaFin.Year)
            {
                return 0;
            }

            if (calendario.Festivos == null)
            {
                return 0;
            }

            // Duplicate master holidays stop the count with the translated label formatted with
            // the calendar's ToString, instead of being counted twice.
            if (calendario.HayFestivosDuplicadosMaestro)
            {
                throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("FestivosDuplicadosCalendario"), calendario.ToString()));
            }

            // ToList evaluates the range and EsMaestro filter once. The weekday exclusions below
            // are chained lazily and run at Count. The bounds are compared as full timestamps,
            // including time of day.
            IEnumerable<Ralrolio.Evolution.Domain.Entities.Maestros.Festivo> daysOfWeek = calendario.Festivos.Where(x => x.Fecha >= fechaInicio && x.Fecha <= fechaFin && x.EsMaestro).ToList();

            if (!incluirLunes)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Monday);
            }

            if (!incluirMartes)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Tuesday);
            }

            if (!incluirMiercoles)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Wednesday);
            }

            if (!incluirJueves)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Thursday);
            }

            if (!incluirViernes)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Friday);
            }

            if (!incluirSabados)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Saturday);
            }

            if (!incluirDomingo)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Sunday);
            }

            return daysOfWeek.Count();
        }

        /// <summary>
        /// Works like ObtenerNumDiasFestivoCalendario, but a filtered master holiday counts only
        /// when diasJornadaReal has an entry whose Fecha equals the holiday's Fecha exactly, time
        /// included. A null calendar throws InvalidOperationException with the
        /// "CentroSinCalendario" label formatted with the start year.
        /// </summary>
        public static int ObtenerNumDiasFestivoCalendarioConJornadaReal(Ralrolio.Evolution.Domain.Entities.Maestros.Calendario calendario, DateTime fechaInicio, DateTime fechaFin,
            bool incluirLunes,
            bool incluirMartes,
            bool incluirMiercoles,
            bool incluirJueves,
            bool incluirViernes,
            bool incluirSabados,
            bool incluirDomingo,
            IList<DiaVariacion> diasJornadaReal)
        {
            var diasFestivos = 0;
            if (calendario == null)
            {
                throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("CentroSinCalendario"), fechaInicio.Year));
            }

            if (calendario.Anyo < fechaInicio.Year || calendario.Anyo > fechaFin.Year)
            {
                return 0;
            }

            if (calendario.Festivos == null)
            {
                return 0;
            }

            if (calendario.HayFestivosDuplicadosMaestro)
            {
                throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("FestivosRepetidosCalendario"), calendario.ToString()));
            }

            IEnumerable<Ralrolio.Evolution.Domain.Entities.Maestros.Festivo> daysOfWeek = calendario.Festivos.Where(x => x.Fecha >= fechaInicio && x.Fecha <= fechaFin && x.EsMaestro).ToList();

            if (!incluirLunes)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Monday);
            }

            if (!incluirMartes)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Tuesday);
            }

            if (!incluirMiercoles)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Wednesday);
            }

            if (!incluirJueves)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Thursday);
            }

            if (!incluirViernes)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Friday);
            }

            if (!incluirSabados)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Saturday);
            }

            if (!incluirDomingo)
            {
                daysOfWeek = daysOfWeek.Where(x => x.Fecha.DayOfWeek != System.DayOfWeek.Sunday);
            }

            // Each holiday adds at most 1 however many matching entries exist, and each holiday
            // scans diasJornadaReal linearly.
            foreach (var festivo in daysOfWeek)
            {
                if (diasJornadaReal.Where(x => x.Fecha == festivo.Fecha).FirstOrDefault() != null)
                {
                    diasFestivos += 1;
                }
            }

            return diasFestivos;
        }

        /// <summary>
        /// Runs both checks: &amp;= on bool does not short-circuit, so referenciaFin is clamped
        /// even when the start check fails. The result is false only for a null contract or a
        /// missing FechaAlta.
        /// </summary>
        public static bool EvaluarFechasValidas(DateTime fechaInicio, DateTime fechaFin, DatosContrato datosContrato, out DateTime referenciaInicio, out DateTime referenciaFin)
        {
            var fechasValidas = EvaluarFechaDeInicioValida(datosContrato, fechaInicio, out referenciaInicio);
            fechasValidas &= EvaluarFechaFinValida(datosContrato, fechaFin, out referenciaFin);
            return fechasValidas;
        }

        /// <summary>
        /// Clamps the range and delegates to the contract, returning 0 when the checks fail. Unlike
        /// the Monday–Saturday wrapper, this does not reject a start after the end; that case goes
        /// to the contract method along with diasExcluir as given.
        /// </summary>
        public static int ObtenerNumeroDiasDevengadosConDistribucionJornada(DateTime fechaInicio, DateTime fechaFin, DatosCalendario calendario, DatosContrato datosContrato, IList<DayOfWeek> diasExcluir)
        {
            DateTime referenciaInicio;
            DateTime referenciaFin;
            var fechasValidas = EvaluarFechasValidas(fechaInicio, fechaFin, datosContrato, out referenciaInicio, out referenciaFin);
            if (fechasValidas)
            {
                return datosContrato.ObtenerNumDiasDevengadosConDistribucionJornada(referenciaInicio, referenciaFin, calendario, diasExcluir);
            }

            return 0;
        }

        /// <summary>
        /// Same clamp-and-delegate flow, calling the contract's variant that also takes hours into
        /// account.
        /// </summary>
        public static int ObtenerNumeroDiasDevengadosConDistribucionJornadaYHoras(DateTime fechaInicio, DateTime fechaFin, DatosCalendario calendario, DatosContrato datosContrato, IList<DayOfWeek> diasExcluir)
        {
            DateTime referenciaInicio;
            DateTime referenciaFin;
            var fechasValidas = EvaluarFechasValidas(fechaInicio, fechaFin, datosContrato, out referenciaInicio, out referenciaFin);
            if (fechasValidas)
            {
                return datosContrato.ObtenerNumDiasDevengadosConDistribucionJornadaYHoras(referenciaInicio, referenciaFin, calendario, diasExcluir);
            }

            return 0;
        }

        /// <summary>
        /// Same clamp-and-delegate flow, counting against the supplied real-practice day variations
        /// instead of a calendar.
        /// </summary>
        public static int ObtenerNumeroDiasDevengadosConJornadaRealPractica(DateTime fechaInicio, DateTime fechaFin, IList<DiaVariacion> diasJornadaRealPractica, DatosContrato datosContrato, IList<DayOfWeek> diasExcluir)
        {
            DateTime referenciaInicio;
            DateTime referenciaFin;
            var fechasValidas = EvaluarFechasValidas(fechaInicio, fechaFin, datosContrato, out referenciaInicio, out referenciaFin);
            if (fechasValidas)
            {
                return datosContrato.ObtenerNumDiasDevengadosConJornadaRealPractica(referenciaInicio, referenciaFin, diasJornadaRealPractica, diasExcluir);
            }

            return 0;
        }

        /// <summary>
        /// Same clamp-and-delegate flow, with no weekday exclusions passed.
        /// </summary>
        public static int ObtenerNumeroDiasDevengadosLaborablesConDistribucionJornada(DateTime fechaInicio, DateTime fechaFin, DatosCalendario calendario, DatosContrato datosContrato)
        {
            DateTime referenciaInicio;
            DateTime referenciaFin;
            var fechasValidas = EvaluarFechasValidas(fechaInicio, fechaFin, datosContrato, out referenciaInicio, out referenciaFin);
            if (fechasValidas)
            {
                return datosContrato.ObtenerNumDiasDevengadosLaborablesConDistribucionJornada(referenciaInicio, referenciaFin, calendario);
            }

            return 0;
        }

        /// <summary>
        /// Same clamp-and-delegate flow, but it yields hours as a decimal and excludes specific
        /// dates rather than weekdays.
        /// </summary>
        public static decimal ObtenerNumeroHorasDevengadosConDistribucionJornada(DateTime fechaInicio, DateTime fechaFin, DatosCalendario calendario, DatosContrato datosContrato, IList<DateTime> diasExcluir)
        {
            DateTime referenciaInicio;
            DateTime referenciaFin;
            var fechasValidas = EvaluarFechasValidas(fechaInicio, fechaFin, datosContrato, out referenciaInicio, out referenciaFin);
            if (fechasValidas)
            {
                return datosContrato.ObtenerNumHorasDevengadosConDistribucionJornada(referenciaInicio, referenciaFin, calendario, diasExcluir);
            }

            return 0M;
        }

        /// <summary>
        /// No date clamping happens here; the variation and the excluded dates go straight to the
        /// contract.
        /// </summary>
        public static decimal ObtenerNumeroDiasDevengadosConDistribucionJornada(VariacionDiaYHora variacion, DatosCalendario calendario, DatosContrato datosContrato, IList<DateTime> diasExcluir)
        {
            return datosContrato.ObtenerNumDiasDevengadosConDistribucionJornada(variacion, calendario, diasExcluir);
        }

        /// <summary>
        /// calculo defaults to null and is forwarded unchanged with the variation.
        /// </summary>
        public static decimal ObtenerNumeroHorasDevengadosConDistribucionJornada(VariacionDiaYHora variacion, DatosCalendario calendario, DatosContrato datosContrato, IList<DateTime> diasExcluir, CalculoNominaBase calculo = default(CalculoNominaBase))
        {
            return datosContrato.ObtenerNumHorasDevengadosConDistribucionJornada(variacion, calendario, diasExcluir, calculo);
        }

        /// <summary>
        /// The explicit range is forwarded as given, without the employment-span clamp the other
        /// wrappers apply.
        /// </summary>
        public static decimal ObtenerNumeroHorasDevengadosConDistribucionJornada(VariacionDiaYHora variacion,
            DateTime fechaInicio,
            DateTime fechaFin, DatosCalendario calendario, DatosContrato datosContrato, IList<DateTime> diasExcluir, CalculoNominaBase calculo = default(CalculoNominaBase))
        {
            return datosContrato.ObtenerNumHorasDevengadosConDistribucionJornada(variacion, fechaInicio, fechaFin, calendario, diasExcluir, calculo);
        }

        /// <summary>
        /// Clamps the range and rejects an empty span before counting rest days, returning 0
        /// otherwise.
        /// </summary>
        public static int ObtenerDiasDescanso(DatosContrato datosContrato, DatosCalendario calendario, DateTime fechaInicio, DateTime fechaFin)
        {
            DateTime referenciaInicio;
            DateTime referenciaFin;
            var fechasValidas = EvaluarFechasValidas(fechaInicio, fechaFin, datosContrato, out referenciaInicio, out referenciaFin);
            if (fechasValidas && referenciaInicio <= referenciaFin)
            {
                return ObtenerDiasDescanso(calendario, referenciaInicio, referenciaFin);
            }

            return 0;
        }

        /// <summary>
        /// Counts Saturdays, Sundays and holidays from the start date onward. The loop continues
        /// while the date's midnight is &lt; fechaFin, strictly, unlike the &lt;= of the worked-day
        /// counters. So an end at end of day includes the last date, while an end exactly at
        /// midnight leaves it out. Example: Friday 00:00 to Monday 23:59:59 with no holidays gives
        /// 2.
        /// </summary>
        public static int ObtenerDiasDescanso(DatosCalendario calendario, DateTime fechaInicio, DateTime fechaFin)
        {
            var diasDescanso = 0;
            var fechaActual = new DateTime(fechaInicio.Year, fechaInicio.Month, fechaInicio.Day, 0, 0, 0);
            do
            {
                // The || short-circuits, so calendario is consulted only for Monday to Friday
                // dates.
                if (fechaActual.DayOfWeek == System.DayOfWeek.Saturday || fechaActual.DayOfWeek == System.DayOfWeek.Sunday || calendario.EvaluarSiEsUnDiaFestivo(fechaActual))
                {
                    diasDescanso += 1;
                }

                fechaActual = fechaActual.AddDays(1);
            }
            while (fechaActual < fechaFin);
            return diasDescanso;
        }
    }
    /// <summary>
    /// Carries MesesEnteros, MesesNoEnteros, Anyos and Dias alongside FechaInicio and FechaFin. It
    /// has no behavior, so keeping the counts consistent with the range is up to whoever fills it.
    /// </summary>
    public class DiasIndeminizacion
    {
        public int MesesEnteros { get; set; }
        public int MesesNoEnteros { get; set; }
        public int Anyos { get; set; }
        public int Dias { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
    }
}
