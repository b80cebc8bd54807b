/*
 * Four guarantee kinds numbered 0 to 3, each an EnumMember; FijaPorcentual is 0 and so the
 * default.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    [DataContract]
    public enum TipoGarantiaItEnum
    {
        [EnumMember]
        FijaPorcentual=0,

        [EnumMember]
        Fija=1,

        [EnumMember]
        BaseReguladora=2,

        [EnumMember]
        Formula=3
    }
}
