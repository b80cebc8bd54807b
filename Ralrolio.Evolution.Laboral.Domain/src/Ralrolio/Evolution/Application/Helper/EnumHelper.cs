using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Application.Helper
{
    /// <summary>
    /// Reads the XmlEnum name of an enum member so callers can send the same code the XML
    /// serializer would write.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Obtidne el valor del campo name de un XmlEnumAttribute para un Enum.
        /// </summary>
        /// <typeparam name="TEnum">Tipo del enum.</typeparam>
        /// <param name="value">Enum a convertir.</param>
        /// <returns>El valor del campo Name del enum, null en caso de que no sea un enum o no tenga xmlenumattribute.</returns>
        public static string GetXmlEnumAttributeValueFromEnum<TEnum>(this TEnum value) where TEnum : struct, IConvertible //Garantiza que solo se puede usar con un enum
        {
            Type type = typeof(TEnum);

            //Garantizamos que es un enum. Por si acaso.
            if (!type.IsEnum)
            {
                return null;
            }

            // ToString on a flags combination or an undefined numeric value gives a name with no
            // matching member, so this yields null.
            var enumMember = type.GetMember(value.ToString()).FirstOrDefault();

            if (enumMember == null)
            {
                return null;
            }

            // Only the member's own attributes are read; a member without XmlEnum gives null
            // rather than its C# name.
            var xmlEnumAttribute = enumMember.GetCustomAttributes(false).OfType<XmlEnumAttribute>().FirstOrDefault();

            return xmlEnumAttribute?.Name;
        }
    }
}
