/*
 * Alleged causes numbered 0 to 7, each with a Description label. The first six also carry a
 * one-letter Value code, such as "E" for Economicas. The default value 0 is Economicas, and
 * serialization goes by member name.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.ERE
{
    [DataContract]
    public enum CausaAlegadaEnum
    {
        [Description("Económicas")]
        [Value("E")]
        [EnumMember]
        Economicas = 0,

        [Description("Organizativas")]
        [Value("O")]
        [EnumMember]
        Organizativas = 1,

        [Description("Técnicas")]
        [Value("T")]
        [EnumMember]
        Tecnicas = 2,

        [Description("De producción")]
        [Value("P")]
        [EnumMember]
        DeProduccion = 3,

        [Description("Fuerza mayor")]
        [Value("F")]
        [EnumMember]
        FuerzaMayor = 4,

        [Description("Concursal")]
        [Value("C")]
        [EnumMember]
        Concursal = 5,
        /// <summary>
        /// This member and ResolJudicial carry a Description but no Value attribute, unlike the six
        /// before them.
        /// </summary>
        [Description("Autorización laboral")]
        [EnumMember]
        AutorizacionLaboral = 6,
        [Description("Resolución judicial")]
        [EnumMember]
        ResolJudicial = 7,
    }
}
