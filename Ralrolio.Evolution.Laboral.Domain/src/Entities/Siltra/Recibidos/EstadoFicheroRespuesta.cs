/*
 * Two states, Pendiente at 0 and Leido at 1; an unset field reads as Pendiente.
 */
using Ralrolio.Core.Domain.Entities;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos
{
    [DataContract]
    public enum EstadoFicheroRespuesta
    {
        [EnumMember]
        Pendiente = 0,

        [EnumMember]
        Leido = 1
    }
}
