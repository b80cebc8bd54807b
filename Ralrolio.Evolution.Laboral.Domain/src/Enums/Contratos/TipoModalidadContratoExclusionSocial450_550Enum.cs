using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// Each value equals the contract code in its name, for example 401 = 401, so the number can be
    /// stored or sent as the code directly; keep that equality for new members.
    /// </summary>
    [DataContract]
    public enum TipoModalidadContratoExclusionSocial450_550Enum
    {
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_401 = 401, //(Conversión de contrato de trabajo temporal suscrito por Empresas de Inserción)
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_402 = 402, //(Conversión de contrato de trabajo temporal suscrito por Centros Especiales de Empleo)
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_410 = 410, //(Conversión de contratos de puesta a disposición por ETTs por Empresas de Inserción)
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_420 = 420, //(Contratos temporales por circunstancias de producción)
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_421 = 421, //(Conversión de contratos por circunstancias de producción por ETTs)
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_501 = 501, //(Conversión de contrato de trabajo temporal suscrito por Empresas de Inserción)
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_502 = 502, //(Conversión de contrato de trabajo temporal suscrito por Centros Especiales de Empleo)
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_510 = 510, //(Conversión de contratos de puesta a disposición por ETTs en contratos indefinidos para la formalización de la relación laboral por Empresas de Inserción)
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_520 = 520, //(Contratos temporales por circunstancias de producción suscritos por Empresas de Inserción)
        [EnumMember]
        TipoModalidadContratoExclusionSocial450_550Enum_990 = 990, //(Resto de contratos suscritos por Empresas de Inserción)
    }
}
