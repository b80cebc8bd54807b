/*
 * Two distribution kinds, 1 and 2, serialized by name; the default 0 names neither.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum TipoDistribucionJornadaEnum
    {
        [EnumMember]
        TipoDistribucionJornadaEnum_Regular = 1, //Regular
        [EnumMember]
        TipoDistribucionJornadaEnum_Irregular = 2 //Irregular
    }
}
