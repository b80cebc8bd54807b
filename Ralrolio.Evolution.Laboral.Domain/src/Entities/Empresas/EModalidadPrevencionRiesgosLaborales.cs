/*
 * Data-contract enum of six single-letter members valued 0 to 5; because EnumMember serializes by
 * name, those letters are what ends up in serialized data.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum EModalidadPrevencionRiesgosLaborales
    {
        [EnumMember]
        E = 0,
        [EnumMember]
        P = 1,
        [EnumMember]
        A = 2,
        [EnumMember]
        T = 3,
        [EnumMember]
        S = 4,
        [EnumMember]
        N = 5,
    }
}
