/*
 * Transaction kinds numbered 0 to 2 with Value codes "A", "M" and "B". The code for Anulacion is
 * "B", not its initial letter.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.ERE
{
    [DataContract]
    public enum TipoTransaccionEnum
    {
        [Description("Alta")]
        [Value("A")]
        [EnumMember]
        Alta = 0,

        [Description("Modificación")]
        [Value("M")]
        [EnumMember]
        Modificacion = 1,

        [Description("Anulación")]
        [Value("B")]
        [EnumMember]
        Anulacion = 2,
    }
}
