/*
 * Same layout as the first inclusion enum for 0 to 2, but member 3 names a settlement letter
 * instead of settlements alone.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    [DataContract]
    public enum TipoCalculoIncluido2Enum
    {
        [EnumMember]
        TipoCalculoIncluido2Enum_Nomina = 0,

        [EnumMember]
        TipoCalculoIncluido2Enum_PagaExtra = 1,

        [EnumMember]
        TipoCalculoIncluido2Enum_Nomina_PagaExtra = 2,

        [EnumMember]
        TipoCalculoIncluido2Enum_Nomina_Carta_Finiquito = 3,
    }
}
