/*
 * Lists the T81 members for data-contract use; each Value code is one above the member's implicit
 * integer, as Barco is 0 with "1", while AltaMar, integer 2, has no Value.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    [DataContract]
    public enum T81Enum
    {
        [EnumMember]
        [Description("Barco")]
        [Value("1")]
        Barco,

        [EnumMember]
        [Description("Artefacto flotante")]
        [Value("2")]
        ArtefactoFlotante,
        [EnumMember] AltaMar,
    }
}
