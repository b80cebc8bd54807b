/*
 * Four modalities numbered 1 to 4 for exclusion-social contracts. No member has value 0, so an
 * unset field holds an unnamed value rather than PorCincunstanciasProduccion.
 */
using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoModalidadContratoExclusionSocialEnum
    {
        [EnumMember]
        TipoModalidadContratoExclusionSocialEnum_PorCincunstanciasProduccion = 1,
        [EnumMember]
        TipoModalidadContratoExclusionSocialEnum_Sustitucion = 2,
        [EnumMember]
        TipoModalidadContratoExclusionSocialEnum_Relevo = 3,
        [EnumMember]
        TipoModalidadContratoExclusionSocialEnum_Otros = 4,
    }
}
