/*
 * Two causes, 0 and 1, serialized by name; FuerzaMayor is the default.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum CausasERETemporalEnum
    {
        [EnumMember]
        FuerzaMayor = 0,
        [EnumMember]
        CausasTecnicas = 1
    }
}
