using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Helpers
{
    public static class LaboralDateTimeExtensions
    {
        /// <summary>
        /// Calcula los días de indemnización entre dos fechas
        /// </summary>
        /// <param name="inicio">Fecha inicial</param>
        /// <param name="fin">Fecha final</param>
        /// <returns>Tipo DiasIndemnización con los valores en años, meses y días calculados</returns>
        public static DiasIndeminizacion CalcularDiasIndemnizacion(this DateTime inicio, DateTime fin)
        {
            // Days are counted inclusively, so the +1 below makes equal start and end dates count
            // as one day.
            TimeSpan totalDias = fin - inicio;

            // Whole years use a fixed 365-day year and the absolute value. For example, 2020-01-01
            // to 2021-03-31 gives 455 + 1 = 456 days, 456 / 365 = 1.249, which truncates to 1
            // year.
            int anyos = (int)(Math.Abs(totalDias.Days + 1) / 365m);
            DateTime fechaPosteriorAnyos = inicio.AddYears(anyos);
            // The remainder is measured from the start date moved forward by the whole years. In
            // the example this is from 2021-01-01, giving 89 days.
            TimeSpan totalDiasRestantes = fin - fechaPosteriorAnyos;

            decimal consIndemnizacionMensual = totalDiasRestantes.Days + 1;
            // In the example, 89 + 1 = 90 days scaled by 30.58 / 30 gives 91.74. Truncating gives
            // 91 and rounding up gives 92.
            consIndemnizacionMensual *= (30.58m / 30);

            int mesesEnteros = (int)Math.Truncate(consIndemnizacionMensual);
            int mesesNoEnteros = (int)Math.Ceiling(consIndemnizacionMensual);

            // When the range starts on the first day of a month and ends on the last day of a
            // month, the rounded-up count is replaced by the truncated one.
            if (inicio.Day == inicio.StartOfMonth().Day)
            {
                if (fin.Day == fin.EndOfMonth().Day)
                {
                    mesesNoEnteros = mesesEnteros;
                }
            }

            // A count of exactly 12 rolls into one more year and clears both month counts.
            if (mesesNoEnteros == 12 ||
                mesesEnteros == 12)
            {
                anyos++;
                mesesNoEnteros = 0;
                mesesEnteros = 0;
            }

            return new DiasIndeminizacion()
            {
                FechaInicio = inicio,
                FechaFin = fin,
                Anyos = anyos,
                MesesEnteros = mesesEnteros,
                MesesNoEnteros = mesesNoEnteros,
                Dias = totalDias.Days + 1
            };
        }

        /// <summary>
        /// Obtiene el total de dias diseñado para calcular practicas que tienen jornada real
        /// Devuelve el número de días entre las dos fechas que tienen jornada real
        /// </summary>
        public static decimal TotalDaysConJornadaRealPracticas(this DateTime desde, DateTime hasta, IList<DiaVariacion> diasJornadaReal)
        {
            // An inverted range returns 0. The check is needed because the do-while below always
            // runs at least once.
            if (desde > hasta)
                return 0;

            // Only the date part of the start is kept. The end bound keeps its time, so any time
            // on the last day still includes that day.
            DateTime fechaRef = new DateTime(desde.Year, desde.Month, desde.Day, 0, 0, 0);
            decimal numDias = 0;

            do
            {
                // The match uses exact DateTime equality, so a Fecha carrying a time part is never
                // counted. The list is searched once for each day in the range.
                if (diasJornadaReal.FirstOrDefault(x => x.Fecha == fechaRef) != null)
                {
                    numDias++;
                }

                fechaRef = fechaRef.AddDays(1);

            } while (fechaRef <= hasta);

            return numDias;
        }

        /// <summary>
        /// Obtiene el total de domingos entre dos fechas.
        /// </summary>
        /// <param name="desde">Desde </param>
        public static int TotalDomingos(this DateTime desde, DateTime hasta)
        {
            return desde.NumDias(hasta, DayOfWeek.Sunday);
        }

        /// <summary>
        /// Obtiene el total de domingos con jornada real entre dos fechas.
        /// </summary>
        /// <param name="desde">Desde </param>
        public static int TotalDomingosConJornadaReal(this DateTime desde, DateTime hasta, IList<DiaVariacion> diasJornadaReal)
        {
            return desde.NumDiasConJornadaReal(hasta, DayOfWeek.Sunday, diasJornadaReal);
        }

        /// <summary>
        /// Obtiene el total de sabados entre dos fechas.
        /// </summary>
        /// <param name="desde">Desde </param>
        public static int TotalSabados(this DateTime desde, DateTime hasta)
        {
            return desde.NumDias(hasta, DayOfWeek.Saturday);
        }

        /// <summary>
        /// Obtiene el total de sabados con jornada real entre dos fechas.
        /// </summary>
        /// <param name="desde">Desde </param>
        public static int TotalSabadosConJornadaReal(this DateTime desde, DateTime hasta, IList<DiaVariacion> diasJornadaReal)
        {
            return desde.NumDiasConJornadaReal(hasta, DayOfWeek.Saturday, diasJornadaReal);
        }

        /// <summary>
        /// Obtiene el número de días de la semana indicada que tienen jornada real
        /// </summary>
        /// <param name="desde">Fecha de inicio</param>
        /// <param name="hasta">Fecha de fin</param>
        /// <param name="dia">día de la semana a comprobar</param>
        private static int NumDiasConJornadaReal(this DateTime desde, DateTime hasta, DayOfWeek dia, IList<DiaVariacion> diasJornadaReal)
        {
            // An inverted range returns 0. The check is needed because the do-while below always
            // runs at least once.
            if (desde > hasta)
                return 0;

            DateTime fechaRef = new DateTime(desde.Year, desde.Month, desde.Day, 0, 0, 0);
            int numDias = 0;

            do
            {
                // A day counts only if it falls on the requested weekday and also appears in
                // diasJornadaReal with a Fecha equal to midnight of that day.
                if (fechaRef.DayOfWeek == dia)
                {
                    if (diasJornadaReal.FirstOrDefault(x => x.Fecha == fechaRef) != null)
                    {
                        numDias++;
                    }
                }

                fechaRef = fechaRef.AddDays(1);

            } while (fechaRef <= hasta);

            return numDias;
        }
    }
}
