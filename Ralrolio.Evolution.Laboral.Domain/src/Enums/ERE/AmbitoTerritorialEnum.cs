/*
 * Territorial scopes numbered 0 to 2, each with a Description label and a one-letter Value code:
 * "N", "A" or "P".
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.ERE
{
    [DataContract]
    public enum AmbitoTerritorialEnum
    {
        [Description("Nacional")]
        [Value("N")]
        [EnumMember]
        Nacional = 0,

        [Description("Autonómico")]
        [Value("A")]
        [EnumMember]
        Autonomico = 1,

        [Description("Provincial")]
        [Value("P")]
        [EnumMember]
        Provincial = 2,
    }
}
