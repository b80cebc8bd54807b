using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// Like the other enums here, the members carry the EnumMember attribute, so the data contract
    /// serializer can carry them when sending them between services. The alias Indefinido is
    /// carried as TipoContratoEnum_Indefinido, which has the same value.
    /// </summary>
    [DataContract]
    public enum TipoContratoEnum
    {
        [EnumMember]
        TipoContratoEnum_Indefinido = 1,     
        [EnumMember]
        TipoContratoEnum_Temporal = 2,       
        [EnumMember]
        TipoContratoEnum_Formacion = 3,      
        [EnumMember]
        TipoContratoEnum_Practicas = 4,      
        Indefinido = TipoContratoEnum_Indefinido,
        [EnumMember]
        Derecho = 5,
        [EnumMember]
        Investigacion = 6,
        [EnumMember]
        Jubilacion = 7,
        [EnumMember]
        Laboral = 8,
        [EnumMember]
        ObraLaboral = 9,
        [EnumMember]
        Sustitucion = 10,
    }
}
