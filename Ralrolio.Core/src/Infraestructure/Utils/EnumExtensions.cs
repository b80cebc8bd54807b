using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Reads the number, description, file value, order and translated label of enum members.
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
        /// The member's [Value] text, or null when it has none.
        /// </summary>
        public static string GetValueAttribute(this Enum value)
        {
            ValueAttribute attribute = Attribute<ValueAttribute>(value);
            return attribute != null ? attribute.Value : null;
        }

        /// <summary>
        /// The member's [Value] text, or null for an empty value.
        /// </summary>
        public static string GetValueAttribute<T>(this T? value) where T : struct, Enum
        {
            return value.HasValue ? ((Enum)(object)value.Value).GetValueAttribute() : null;
        }

        /// <summary>
        /// Whether a member of <typeparamref name="TEnum"/> carries <paramref name="value"/> as its [Value].
        /// </summary>
        public static bool ExistValueAttribute<TEnum>(this string value) where TEnum : struct, Enum
        {
            return GetEnumValues<TEnum>().Any(member => ((Enum)(object)member).GetValueAttribute() == value);
        }

        /// <summary>
        /// The member of <typeparamref name="TEnum"/> whose [Value] is <paramref name="value"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">No member carries that value.</exception>
        public static TEnum GetEnumByValueAttribute<TEnum>(this string value) where TEnum : struct, Enum
        {
            return GetEnumValues<TEnum>().First(member => ((Enum)(object)member).GetValueAttribute() == value);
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

        /// <summary>
        /// The member's [EnumOrder], or its number when it has none.
        /// </summary>
        public static int GetOrder(this Enum value)
        {
            EnumOrderAttribute order = Attribute<EnumOrderAttribute>(value);
            return order != null ? order.Order : value.GetIntValue();
        }

        /// <summary>
        /// Every member of <typeparamref name="T"/>, in declaration (numeric) order.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>() where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// The member's translated label (key: the member name). With <paramref name="withValue"/>
        /// a member that carries [Value] is shown as "value - label".
        /// </summary>
        public static string GetTranslatedValue(this Enum value, bool withValue = true)
        {
            string label = Translate(value, null);
            return withValue && Attribute<ValueAttribute>(value) != null ? value.GetStringValue() + Separator + label : label;
        }

        /// <summary>
        /// Each member of <typeparamref name="T"/> with its translated label (key: the member name).
        /// </summary>
        /// <param name="excludeSinValor">Leaves out a member named SinValor.</param>
        public static Dictionary<T, string> GetTranslatedValues<T>(bool excludeSinValor = false) where T : struct, Enum
        {
            return GetEnumValues<T>().GetTranslatedValues(null, excludeSinValor);
        }

        /// <summary>
        /// Each member of <typeparamref name="T"/> with the label of the key prefix + member name. With a
        /// <paramref name="separator"/>, the member's [Value] (or name) is joined to the label, before it or,
        /// with <paramref name="valueAfter"/>, after it.
        /// </summary>
        public static Dictionary<T, string> GetTranslatedValues<T>(string prefix, bool excludeSinValor, string separator = null, bool valueAfter = false) where T : struct, Enum
        {
            return GetEnumValues<T>().GetTranslatedValues(prefix, excludeSinValor, separator, valueAfter);
        }

        /// <summary>
        /// The given members with their labels, as <see cref="GetTranslatedValues{T}(string, bool, string, bool)"/>.
        /// </summary>
        public static Dictionary<T, string> GetTranslatedValues<T>(this IEnumerable<T> values, string prefix, bool excludeSinValor = false, string separator = null, bool valueAfter = false) where T : struct, Enum
        {
            var result = new Dictionary<T, string>();
            foreach (T member in values.Distinct())
            {
                if (excludeSinValor && IsSinValor(member)) continue;
                string label = Translate(member, prefix);
                if (separator != null)
                {
                    string code = member.GetStringValue();
                    label = valueAfter ? label + separator + code : code + separator + label;
                }
                result.Add(member, label);
            }
            return result;
        }

        /// <summary>
        /// Each member of <typeparamref name="T"/> as "value - label", or "label - value" when
        /// <paramref name="valueFirst"/> is false; the value is the member's [Value] (or name).
        /// </summary>
        public static Dictionary<T, string> GetTrasnlatedValuesWithValueAtributte<T>(bool excludeSinValor, bool valueFirst) where T : struct, Enum
        {
            return GetEnumValues<T>().GetTranslatedValues(null, excludeSinValor, Separator, !valueFirst);
        }

        private const string Separator = " - ";

        private static bool IsSinValor(Enum member)
        {
            return string.Equals(member.ToString(), "SinValor", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The label of prefix + member name; the member's [Description], or its name, when no
        /// resource knows the key.
        /// </summary>
        private static string Translate(Enum member, string prefix)
        {
            string key = (prefix ?? string.Empty) + member;
            string label = ResourceProviderFactory.TranslateLabel(key);
            return label != key ? label : member.GetDescription();
        }

        private static TAttribute Attribute<TAttribute>(Enum value) where TAttribute : Attribute
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? null : field.GetCustomAttributes(typeof(TAttribute), false).Cast<TAttribute>().FirstOrDefault();
        }
    }
}
