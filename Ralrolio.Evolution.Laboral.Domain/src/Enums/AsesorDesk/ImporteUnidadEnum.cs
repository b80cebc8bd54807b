/*
 * Three kinds of quantity, 0 to 2, serialized by name; Importe is the default.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.AsesorDesk
{
    [DataContract]
    public enum ImporteUnidadEnum
    { 
        [EnumMember]
        Importe = 0,
        [EnumMember]
        Unidad = 1,
        [EnumMember]
        Porcentaje = 2,
    }
}
