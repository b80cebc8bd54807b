/*
 * IRPF filing choices numbered 0 to 4: quarterly or monthly declaration, two options that skip
 * generating 111 or 190, and full exclusion.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum EPeriodoPresentacionIrpf
    {
        [EnumMember]
        DeclaracionTrimestral = 0,
        [EnumMember]
        DeclaracionMensual = 1,
        [EnumMember]
        NoGenera111 = 2,
        [EnumMember]
        NoGenera190 = 3,
        [EnumMember]
        ExcluidaIRPF = 4,
    }
}
