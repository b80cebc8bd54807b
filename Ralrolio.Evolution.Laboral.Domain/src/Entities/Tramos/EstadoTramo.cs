/*
 * Five states numbered 0 to 4 and serialized by name; Pendiente, as 0, is what an unset field
 * holds.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Tramos
{
    [DataContract]
    public enum EstadoTramo
    {
        [EnumMember]
        Pendiente = 0,
        [EnumMember]
        Enviado = 1,
        [EnumMember]
        Conforme = 2,
        [EnumMember]
        Erroneo = 3,
        [EnumMember]
        SUS = 4,
    }
}
