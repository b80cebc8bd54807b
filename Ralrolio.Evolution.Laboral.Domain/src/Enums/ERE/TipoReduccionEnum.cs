/*
 * Reduction periods numbered 0 to 3, each with a Description and a one-letter Value code: "D",
 * "S", "M" or "A". An unset value reads as Diaria.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.ERE
{
    [DataContract]
    public enum TipoReduccionEnum
    {
        [Description("Diaria")]
        [Value("D")]
        [EnumMember]
        Diaria = 0,

        [Description("Semanal")]
        [Value("S")]
        [EnumMember]
        Semanal = 1,

        [Description("Mensual")]
        [Value("M")]
        [EnumMember]
        Mensual = 2,

        [Description("Anual")]
        [Value("A")]
        [EnumMember]
        Anual = 3,
    }
}
