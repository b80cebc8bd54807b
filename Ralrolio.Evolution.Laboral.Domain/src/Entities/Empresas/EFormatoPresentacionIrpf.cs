/*
 * IRPF filing format as a data contract: Pdf at 0, which is also the default, and Telematica at 1.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum EFormatoPresentacionIrpf
    {
        [EnumMember]
        Pdf = 0,
        [EnumMember]
        Telematica = 1
    }
}
