/*
 * States numbered 0 to 3; Pendiente, at 0, is the default.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Remesas
{
    [DataContract]
    public enum EstadoRemesaEnum
    {
        [EnumMember]
        Pendiente = 0,

        /// <summary>
        /// Bloqueado takes 1 implicitly, one past Pendiente.
        /// </summary>
        [EnumMember]
        Bloqueado,
        [EnumMember]
        Pagada = 2,
        [EnumMember]
        Confirmada = 3,
    }
}
