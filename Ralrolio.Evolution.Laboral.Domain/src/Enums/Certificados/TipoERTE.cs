/*
 * Enumerates ERTE codes as explicit integers. The Value attribute pairs each one with a
 * three-digit string whose digits match the member name's suffix.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    /// <summary>
    /// The Value string is the member number padded to three digits; 62 becomes "062". Members are
    /// not in numeric order, so keep both in step when adding one.
    /// </summary>
    [DataContract]
    public enum TipoERTE
    {
        /// <summary>
        /// No member is 0, so default(TipoERTE) holds a number with no named member and no Value
        /// string.
        /// </summary>
        [Value("062")]
        [EnumMember]
        ERTE062=62,
        [Value("067")]
        [EnumMember]
        ERTE067=67,
        [Value("074")]
        [EnumMember]
        ERTE074=74,
        [Value("078")]
        [EnumMember]
        ERTE078=78,
        /// <summary>
        /// Values 67 to 86 are all present except 82. The values 63 to 66 and 87 to 90 are also
        /// unused.
        /// </summary>
        [Value("083")]
        [EnumMember]
        ERTE083=83,
        [Value("068")]
        [EnumMember]
        ERTE068=68,
        [Value("075")]
        [EnumMember]
        ERTE075 = 75,
        [Value("079")]
        [EnumMember]
        ERTE079=79,
        [Value("084")]
        [EnumMember]
        ERTE084=84,
        [Value("069")]
        [EnumMember]
        ERTE069=69,
        [Value("070")]
        [EnumMember]
        ERTE070=70,
        [Value("072")]
        [EnumMember]
        ERTE072=72,
        [Value("071")]
        [EnumMember]
        ERTE071=71,
        [Value("076")]
        [EnumMember]
        ERTE076=76,
        [Value("080")]
        [EnumMember]
        ERTE080=80,
        [Value("085")]
        [EnumMember]
        ERTE085=85,
        [Value("073")]
        [EnumMember]
        ERTE073=73,
        [Value("077")]
        [EnumMember]
        ERTE077=77,
        [Value("081")]
        [EnumMember]
        ERTE081=81,
        [Value("086")]
        [EnumMember]
        ERTE086=86,
        /// <summary>
        /// Declaration order has no effect on the numbers, because each one is explicit. 91 and 92
        /// are the highest values.
        /// </summary>
        [Value("091")]
        [EnumMember]
        ERTE091=91,
        [Value("092")]
        [EnumMember]
        ERTE092=92
    }
}
