using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum AccionINSSEnum
    {
        [EnumMember]
        PB = 0,
        [EnumMember]
        PA = 1,
        [EnumMember]
        PC = 2,
        [EnumMember]
        ACM = 3,
        [EnumMember]
        ECM = 4,
        [EnumMember]
        ACP = 5,
        [EnumMember]
        ECP = 6,
        [EnumMember]
        ARE = 7,
        [EnumMember]
        ERE_ = 8,
        [EnumMember]
        ARL = 9,
        [EnumMember]
        ERL = 10,
        [EnumMember]
        ACC = 11,
        [EnumMember]
        ECC = 12,
        [EnumMember]
        DE = 13,


    }
}
