/*
 * Accident grades numbered 1 to 3. Each has a Description text, a Value string equal to its
 * number, and EnumMember for DataContract serialization by name. The default 0 names no member.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum TipoAccidenteEnum
    {
        [Description("Leve")]
        [Value("1")]
        [EnumMember]
        Leve = 1,
        [Description("Grave")]
        [Value("2")]
        [EnumMember]
        Grave = 2,
        [Description("Muy grave")]
        [Value("3")]
        [EnumMember]
        MuyGrave = 3
    }
}
