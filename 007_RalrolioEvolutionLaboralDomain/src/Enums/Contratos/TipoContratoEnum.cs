using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// Unlike the other enums here, the members carry no EnumMember attribute, so the data contract
    /// serializer may fail to carry them; add EnumMember before sending them between services.
    /// </summary>
    [DataContract]
    public enum TipoContratoEnum
    {
        TipoContratoEnum_Indefinido = 1,     
        [System.ComponentModel.Description("TipoContratoEnum_Indefinido")]
        Indefinido = TipoContratoEnum_Indefinido,
        TipoContratoEnum_Temporal = 2,       
        [System.ComponentModel.Description("TipoContratoEnum_Temporal")]
        Temporal = TipoContratoEnum_Temporal,
        TipoContratoEnum_Formacion = 3,      
        [System.ComponentModel.Description("TipoContratoEnum_Formacion")]
        Formacion = TipoContratoEnum_Formacion,
        TipoContratoEnum_Practicas = 4,      
        [System.ComponentModel.Description("TipoContratoEnum_Practicas")]
        Practicas = TipoContratoEnum_Practicas,
    }
}
