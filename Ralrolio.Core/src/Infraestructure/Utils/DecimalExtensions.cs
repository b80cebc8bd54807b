using System;
using System.Globalization;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Rounding and null-safe helpers for amounts.
    /// </summary>
    public static class DecimalExtensions
    {
        /// <summary>
        /// Rounded to <paramref name="decimales"/> places, halves away from zero (the rounding of
        /// payslips).
        /// </summary>
        public static decimal Redondear(this decimal value, int decimales = 2)
        {
            return Math.Round(value, decimales, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Rounded up to the next whole number.
        /// </summary>
        public static decimal RedondearCeiling(this decimal value)
        {
            return Math.Ceiling(value);
        }

        /// <summary>
        /// Cut to <paramref name="decimales"/> places without rounding.
        /// </summary>
        public static decimal TruncateDecimal(this decimal value, int decimales = 0)
        {
            decimal factor = (decimal)Math.Pow(10, decimales);
            return Math.Truncate(value * factor) / factor;
        }

        /// <summary>
        /// <see cref="TruncateDecimal"/> under the name most callers use.
        /// </summary>
        public static decimal Truncate(this decimal value, int decimales = 0)
        {
            return value.TruncateDecimal(decimales);
        }

        /// <summary>
        /// The amount, or zero for null.
        /// </summary>
        public static decimal Safe(this decimal? value)
        {
            return value ?? 0m;
        }

        public static int Safe(this int? value)
        {
            return value ?? 0;
        }

        public static bool Safe(this bool? value)
        {
            return value ?? false;
        }

        /// <summary>
        /// Null for a zero amount, so an empty total shows as empty.
        /// </summary>
        public static decimal? SafeEmpty(this decimal? value)
        {
            return value.GetValueOrDefault() == 0m ? (decimal?)null : value;
        }

        public static T? ValueOrNull<T>(this T? value) where T : struct
        {
            return value.HasValue ? value : null;
        }

        public static string SafeString(this int? value)
        {
            return value.HasValue ? value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
        }

        public static bool IsBetween(this decimal value, decimal desde, decimal hasta)
        {
            return value >= desde && value <= hasta;
        }

        /// <summary>
        /// The whole hours of a time given in hours, e.g. 7.5 gives 7.
        /// </summary>
        public static int GetHours(this decimal horas)
        {
            return (int)Math.Truncate(horas);
        }

        /// <summary>
        /// The minutes past the whole hours of a time given in hours, e.g. 7.5 gives 30.
        /// </summary>
        public static int GetMinutes(this decimal horas)
        {
            return (int)Math.Round((horas - Math.Truncate(horas)) * 60, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// An amount as the Social Security files write it: with <paramref name="decimales"/>
        /// implied places and no separator, e.g. 12.5 with 2 gives "1250".
        /// </summary>
        public static string ValorSiltra(this decimal value, int decimales)
        {
            return Math.Round(value * (decimal)Math.Pow(10, decimales), 0, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// As above for an amount that may be missing (then empty); two implied places unless told.
        /// </summary>
        public static string ValorSiltra(this decimal? value, int decimales = 2)
        {
            return value.HasValue ? value.Value.ValorSiltra(decimales) : string.Empty;
        }

        /// <summary>
        /// S for yes, N for no, as the Social Security files write flags.
        /// </summary>
        public static string ValorSiltra(this bool value)
        {
            return value ? "S" : "N";
        }

        public static string ValorSiltraNullable(this bool? value)
        {
            return value.HasValue ? value.Value.ValorSiltra() : string.Empty;
        }
    }
}
