/*
 * Three concept scopes numbered 0 to 2. The combined member 2 is not 0 | 1, which would give
 * ExtraOficiales.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    [DataContract]
    public enum TipoConceptoIncluidoEnum
    {
        [EnumMember]
        TipoConceptoIncluidoEnum_Oficiales = 0,

        [EnumMember]
        TipoConceptoIncluidoEnum_ExtraOficiales = 1,

        [EnumMember]
        TipoConceptoIncluidoEnum_Oficiales_ExtraOficiales = 2,
    }
}
