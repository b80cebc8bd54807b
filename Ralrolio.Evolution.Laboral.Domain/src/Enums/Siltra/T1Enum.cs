/*
 * Three options, each pairing a Description text with a one-character code held in its Value
 * attribute.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    [DataContract]
    public enum T1Enum
    {
        [EnumMember]
        [Description("Envío real"), Value("~")]
        EnvioEnReal = 0,

        [EnumMember]
        [Description("Pruebas"), Value("P")]
        Pruebas = 1,

        /// <summary>
        /// With DataContract serialization the member name, accent included, is what gets written,
        /// so renaming it changes the serialized form.
        /// </summary>
        [EnumMember]
        [Description("No sustitución"), Value("N")]
        NoSustitución = 2
    }
}
