using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;

namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// Null-safe text helpers, and the formatting of amounts for the official fixed-width files.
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

        /// <summary>
        /// Up to <paramref name="length"/> characters from <paramref name="startIndex"/>; whatever
        /// part of the range the string lacks is left out, so it never throws.
        /// </summary>
        public static string SubstringSafe(this string value, int startIndex, int length)
        {
            string text = value.Safe();
            if (startIndex >= text.Length || length <= 0) return string.Empty;
            return text.Substring(startIndex, Math.Min(length, text.Length - startIndex));
        }

        /// <summary>
        /// The string with the <paramref name="length"/> characters from <paramref name="startIndex"/>
        /// replaced by <paramref name="replacement"/>.
        /// </summary>
        public static string ReplaceSubstring(this string value, string replacement, int startIndex, int length)
        {
            return value.Remove(startIndex, length).Insert(startIndex, replacement);
        }

        /// <summary>
        /// Exactly <paramref name="length"/> characters: cut to length, padded on the left.
        /// </summary>
        public static string SubstringPadLeftSafe(this string value, int length, char paddingChar = ' ')
        {
            return value.SubstringSafe(0, length).PadLeft(length, paddingChar);
        }

        /// <summary>
        /// Exactly <paramref name="length"/> characters: cut to length, padded on the right.
        /// </summary>
        public static string SubstringPadRightSafe(this string value, int length, char paddingChar = ' ')
        {
            return value.SubstringSafe(0, length).PadRight(length, paddingChar);
        }

        public static string TranslateLabel(this string key)
        {
            return ResourceProviderFactory.TranslateLabel(key);
        }

        /// <summary>
        /// The text without its commas (as bank files need); null stays null.
        /// </summary>
        public static string RemoveComas(this string value)
        {
            return value == null ? null : value.Replace(",", string.Empty);
        }

        public static string RemoveAccents(this string value)
        {
            string decomposed = value.Safe().Normalize(NormalizationForm.FormD);
            var text = new StringBuilder();
            foreach (char c in decomposed.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark))
                text.Append(c);
            return text.ToString().Normalize(NormalizationForm.FormC);
        }

        public static int ToInt32(this string value)
        {
            return Convert.ToInt32(value, CultureInfo.CurrentCulture);
        }

        public static decimal ToDecimal(this string value)
        {
            return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
        }

        public static DateTime ToDateTime(this string value)
        {
            return Convert.ToDateTime(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The date the text holds, or null when it holds none.
        /// </summary>
        public static DateTime? ToDateTimeNullable(this string value)
        {
            DateTime date;
            return DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }

        public static bool IsNumeric(this string value)
        {
            decimal number;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out number);
        }

        public static T ParseEnum<T>(this string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// The name of the data column an Excel header of a file taken over stands for. No layout
        /// of <paramref name="tipoTraspaso"/> or <paramref name="tipoFichero"/> heads a column
        /// otherwise, so it is the header itself without surrounding blanks.
        /// </summary>
        public static string GetDescriptionByEnumToString(this string header, TiposTraspasoExcelEnum? tipoTraspaso, TipoFicheroTraspasoEnum? tipoFichero)
        {
            return header.Safe().Trim();
        }

        /// <summary>
        /// The part of a property path after the given segment: "A.Seg.B.C" gives "B.C".
        /// </summary>
        public static string GetSubRuta(this string ruta, string segmento)
        {
            string[] parts = ruta.Safe().Split('.');
            int index = Array.IndexOf(parts, segmento);
            return index < 0 ? ruta : string.Join(".", parts.Skip(index + 1));
        }

        /// <summary>
        /// A template column name or expression as the calculator compares it: without blanks
        /// and in upper case.
        /// </summary>
        public static string FormatExpresionColumna(this string expresion)
        {
            return new string(expresion.Safe().Where(c => !char.IsWhiteSpace(c)).ToArray()).ToUpperInvariant();
        }

        /// <summary>
        /// An amount as the official files write it: in cents, without separator, e.g. 123.45
        /// gives "12345"; a negative amount starts with "-" unless <paramref name="conSigno"/> is
        /// false.
        /// </summary>
        public static string ObtenerValorDeDecimal(this decimal value, bool conSigno = true)
        {
            decimal cents = Math.Round(value * 100, 0, MidpointRounding.AwayFromZero);
            string digits = Math.Abs(cents).ToString("0", CultureInfo.InvariantCulture);
            return conSigno && cents < 0 ? "-" + digits : digits;
        }

        public static string ObtenerValorDeDecimal(this decimal? value, bool conSigno = true)
        {
            return (value ?? 0m).ObtenerValorDeDecimal(conSigno);
        }

        /// <summary>
        /// The whole part of a count or amount, e.g. 12.7 gives "12".
        /// </summary>
        public static string ObtenerValorDeEntero(this decimal value)
        {
            return Math.Truncate(value).ToString("0", CultureInfo.InvariantCulture);
        }

        public static string ObtenerValorDeEntero(this decimal? value)
        {
            return (value ?? 0m).ObtenerValorDeEntero();
        }

        /// <summary>
        /// The text without any space.
        /// </summary>
        public static string RemoveEspacios(this string value)
        {
            return value == null ? null : value.Replace(" ", string.Empty);
        }

        /// <summary>
        /// The feminine ordinal of the number the text starts with ("2" and "2ª" give "2ª"); a
        /// text that starts with no digit is returned as it is.
        /// </summary>
        public static string GetOrdinal(this string value)
        {
            string numero = new string(value.Safe().Trim().TakeWhile(char.IsDigit).ToArray());
            return numero.Length == 0 ? value : numero + "ª";
        }

        /// <summary>
        /// A full name split into name and surnames: "Apellido1 Apellido2, Nombre", or else
        /// "Nombre Apellido1 Apellido2" (the last two words are the surnames, the name may have
        /// several words). Parts the text lacks are left empty.
        /// </summary>
        public static void SplitNombreCompleto(this string nombreCompleto, ref string nombre, ref string apellido, ref string segundoApellido)
        {
            string texto = nombreCompleto.Safe().Trim();
            string[] apellidos;
            int coma = texto.IndexOf(',');
            if (coma >= 0)
            {
                nombre = texto.Substring(coma + 1).Trim();
                apellidos = texto.Substring(0, coma).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                string[] palabras = texto.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int enNombre = palabras.Length <= 1 ? palabras.Length : Math.Max(1, palabras.Length - 2);
                nombre = string.Join(" ", palabras.Take(enNombre));
                apellidos = palabras.Skip(enNombre).ToArray();
            }
            apellido = apellidos.Length > 0 ? apellidos[0] : string.Empty;
            segundoApellido = apellidos.Length > 1 ? string.Join(" ", apellidos.Skip(1)) : string.Empty;
        }

        /// <summary>
        /// One part of the split full name (see above): 0 the name, 1 the first surname, 2 the
        /// second; the three texts given are the starting values of the parts.
        /// </summary>
        public static string SplitNombreCompleto(this string nombreCompleto, string nombre, string apellido, string segundoApellido, int index)
        {
            nombreCompleto.SplitNombreCompleto(ref nombre, ref apellido, ref segundoApellido);
            return index == 0 ? nombre : index == 1 ? apellido : segundoApellido;
        }

        /// <summary>
        /// An amount as the Social Security files give it: with its decimal separator when it has
        /// one, else with two implied places ("1250" gives 12.50). Empty gives zero.
        /// </summary>
        public static decimal ToDecimalSiltra(this string value)
        {
            string texto = value.Safe().Trim();
            if (texto.Length == 0) return 0m;
            if (texto.Contains(",") || texto.Contains("."))
                return decimal.Parse(texto.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture);
            return decimal.Parse(texto, NumberStyles.Integer, CultureInfo.InvariantCulture) / 100m;
        }

        /// <summary>
        /// "J" (legal person) for a company tax code, else "F" (natural person).
        /// </summary>
        public static string GetPersonaFisicaJuridica(this string nifCif)
        {
            return nifCif.ValidateCIF() ? "J" : "F";
        }

        /// <summary>
        /// The member of <typeparamref name="TEnum"/> whose number the text holds.
        /// </summary>
        public static TEnum GetEnumByIntValue<TEnum>(this string value) where TEnum : struct, Enum
        {
            return (TEnum)Enum.ToObject(typeof(TEnum), int.Parse(value.Trim(), CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The member of <typeparamref name="TEnum"/> whose name the text is.
        /// </summary>
        public static TEnum GetEnumByEnumToString<TEnum>(this string value) where TEnum : struct, Enum
        {
            return (TEnum)Enum.Parse(typeof(TEnum), value.Trim());
        }

        /// <summary>
        /// The member of <typeparamref name="TEnum"/> whose [Description] is the text.
        /// </summary>
        /// <exception cref="InvalidOperationException">No member carries that description.</exception>
        public static TEnum GetEnumByDescriptionAttribute<TEnum>(this string value) where TEnum : struct, Enum
        {
            return EnumExtensions.GetEnumValues<TEnum>().First(member => ((Enum)(object)member).GetDescription() == value);
        }
    }
}
