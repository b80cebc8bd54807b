using System;
using System.Globalization;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Null-safe text of any value.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// The value as text in the current culture, or an empty string for null.
        /// </summary>
        public static string Safe(this object value)
        {
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
