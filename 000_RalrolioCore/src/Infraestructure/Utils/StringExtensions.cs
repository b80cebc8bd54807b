using System.Globalization;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Null-safe helpers for strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The string, or an empty one for null.
        /// </summary>
        public static string Safe(this string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// <see cref="string.Format(string, object[])"/> in the current culture.
        /// </summary>
        public static string Format(string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
