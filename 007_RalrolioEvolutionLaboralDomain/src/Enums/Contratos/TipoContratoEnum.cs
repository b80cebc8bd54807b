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
        TipoContratoEnum_Temporal = 2,       
        TipoContratoEnum_Formacion = 3,      
        TipoContratoEnum_Practicas = 4,      
        Indefinido = TipoContratoEnum_Indefinido,
        Derecho = 5,
        Investigacion = 6,
        Jubilacion = 7,
        Laboral = 8,
        ObraLaboral = 9,
        Sustitucion = 10,
    }
}
