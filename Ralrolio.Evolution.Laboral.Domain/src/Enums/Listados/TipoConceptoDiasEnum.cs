/*
 * Six day or period measures numbered 0 to 5. The LV and LS variants are separate members, so
 * choosing one never implies the other, and the default is Cotizados.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    [DataContract]
    public enum TipoConceptoDiasEnum
    {
        [EnumMember]
        TipoConceptoDiasEnum_Cotizados = 0,

        [EnumMember]
        TipoConceptoDiasEnum_Devengados = 1,

        [EnumMember]
        TipoConceptoDiasEnum_Trabajados_LV = 2,

        [EnumMember]
        TipoConceptoDiasEnum_Trabajados_LS = 3,

        [EnumMember]
        TipoConceptoDiasEnum_HorasDevengadas = 4,

        [EnumMember]
        TipoConceptoDiasEnum_Semanas = 5,
    }
}
