/*
 * Four inclusion choices numbered 0 to 3. The combined member 2 is its own value rather than 0 |
 * 1, which would give PagaExtra.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    [DataContract]
    public enum TipoCalculoIncluido1Enum
    {
        [EnumMember]
        TipoCalculoIncluido1Enum_Nomina = 0,

        [EnumMember]
        TipoCalculoIncluido1Enum_PagaExtra = 1,

        [EnumMember]
        TipoCalculoIncluido1Enum_Nomina_PagaExtra = 2,

        [EnumMember]
        TipoCalculoIncluido1Enum_Finiquitos = 3,
    }
}
