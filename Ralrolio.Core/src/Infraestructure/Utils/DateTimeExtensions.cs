using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Day, month and year boundaries and day counts.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The first date .NET holds (<see cref="DateTime.MinValue"/>), which an unset date field keeps:
        /// "no date".
        /// </summary>
        public static readonly DateTime StartDotNetDate = DateTime.MinValue;

        /// <summary>
        /// The date in month <paramref name="mes"/> of year <paramref name="anyo"/> on the day (and at the
        /// time) of <paramref name="date"/>, the day cut to the month's last; an out-of-range year or month
        /// keeps <paramref name="date"/>'s own.
        /// </summary>
        public static DateTime ObtenerReferencia(DateTime date, int anyo, int mes)
        {
            int year = anyo >= 1 && anyo <= 9999 ? anyo : date.Year;
            int month = mes >= 1 && mes <= 12 ? mes : date.Month;
            int day = Math.Min(date.Day, DateTime.DaysInMonth(year, month));
            return new DateTime(year, month, day).Add(date.TimeOfDay);
        }

        public static DateTime StartOfDay(this DateTime date)
        {
            return date.Date;
        }

        /// <summary>
        /// The last instant of the day.
        /// </summary>
        public static DateTime EndOfDay(this DateTime date)
        {
            return date.Date.AddDays(1).AddTicks(-1);
        }

        public static DateTime StartOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime FirstDayOfMonth(this DateTime date)
        {
            return date.StartOfMonth();
        }

        /// <summary>
        /// The last instant of the month.
        /// </summary>
        public static DateTime EndOfMonth(this DateTime date)
        {
            return date.StartOfMonth().AddMonths(1).AddTicks(-1);
        }

        public static DateTime StartOfYear(this DateTime date)
        {
            return new DateTime(date.Year, 1, 1);
        }

        public static DateTime EndOfYear(this DateTime date)
        {
            return new DateTime(date.Year, 12, 31).EndOfDay();
        }

        /// <summary>
        /// The first day of the year held as a number.
        /// </summary>
        public static DateTime StartOfYear(this int year)
        {
            return new DateTime(year, 1, 1);
        }

        /// <summary>
        /// The end of the last day of the year held as a number.
        /// </summary>
        public static DateTime EndOfYear(this int year)
        {
            return new DateTime(year, 12, 31).EndOfDay();
        }

        /// <summary>
        /// True when the date lies in the range, both ends included.
        /// </summary>
        public static bool Between(this DateTime date, DateTime desde, DateTime hasta)
        {
            return date >= desde && date <= hasta;
        }

        /// <summary>
        /// The calendar days of the range, both ends included: the 5th to the 9th gives 5.
        /// </summary>
        public static int TotalDays(this DateTime desde, DateTime hasta)
        {
            return (hasta.Date - desde.Date).Days + 1;
        }

        /// <summary>
        /// The calendar months the range touches, both ends included: January to March gives 3.
        /// </summary>
        public static int TotalMonths(this DateTime desde, DateTime hasta)
        {
            return (hasta.Year - desde.Year) * 12 + hasta.Month - desde.Month + 1;
        }

        /// <summary>
        /// Each day of the range, both ends included.
        /// </summary>
        public static IEnumerable<DateTime> EachDay(this DateTime desde, DateTime hasta)
        {
            for (DateTime day = desde.Date; day <= hasta.Date; day = day.AddDays(1))
                yield return day;
        }

        /// <summary>
        /// How many days of the range, both ends included, fall on <paramref name="dia"/>.
        /// </summary>
        public static int NumDias(this DateTime desde, DateTime hasta, DayOfWeek dia)
        {
            return desde.EachDay(hasta).Count(d => d.DayOfWeek == dia);
        }

        public static string MonthName(this DateTime date)
        {
            return date.Month.GetMonthName();
        }

        /// <summary>
        /// The name of the month numbered 1 to 12 in the current culture.
        /// </summary>
        public static string GetMonthName(this int month)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);
        }

        /// <summary>
        /// The month and year, e.g. "marzo 2024".
        /// </summary>
        public static string MonthYear(this DateTime date)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", date.MonthName(), date.Year);
        }

        /// <summary>
        /// A date as the Social Security files write it: yyyyMMdd.
        /// </summary>
        public static string ValorSiltra(this DateTime date)
        {
            return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        public static string ValorSiltra(this DateTime? date)
        {
            return date.HasValue ? date.Value.ValorSiltra() : string.Empty;
        }

        /// <summary>
        /// The short date, or an empty string for null.
        /// </summary>
        public static string SafeString(this DateTime? date)
        {
            return date.HasValue ? date.Value.ToShortDateString() : string.Empty;
        }

        /// <summary>
        /// An hour as the Social Security files write it: HHmm.
        /// </summary>
        public static string ValorHoraSiltra(this DateTime date)
        {
            return date.ToString("HHmm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the tax agency's files write it: ddMMyyyy, or eight zeros for none.
        /// </summary>
        public static string ValorAEAT(this DateTime? date)
        {
            return date.HasValue ? date.Value.ToString("ddMMyyyy", CultureInfo.InvariantCulture) : "00000000";
        }
    }
}
