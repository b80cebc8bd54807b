using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Reads the number, description and file value of enum members.
    /// </summary>
    public static class EnumExtensions
    {
        public static int GetIntValue(this Enum value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The member's [Description], or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            DescriptionAttribute description = Attribute<DescriptionAttribute>(value);
            return description != null ? description.Description : value.ToString();
        }

        /// <summary>
        /// The member's [Value], or its name when it has none.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            ValueAttribute attribute = Attribute<ValueAttribute>(value);
            return attribute != null ? attribute.Value : value.ToString();
        }

        /// <summary>
        /// The member's [Value] as <typeparamref name="T"/>, or its number when it has none.
        /// </summary>
        public static T GetValue<T>(this Enum value)
        {
            ValueAttribute attribute = Attribute<ValueAttribute>(value);
            object raw = attribute != null ? (object)attribute.Value : Convert.ToInt64(value, CultureInfo.InvariantCulture);
            return (T)Convert.ChangeType(raw, typeof(T), CultureInfo.InvariantCulture);
        }

        private static TAttribute Attribute<TAttribute>(Enum value) where TAttribute : Attribute
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? null : field.GetCustomAttributes(typeof(TAttribute), false).Cast<TAttribute>().FirstOrDefault();
        }
    }
}
