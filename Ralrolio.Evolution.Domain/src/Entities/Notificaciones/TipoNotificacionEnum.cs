/*
 * Lists notification kinds. Convenio is the only member and has the value 0.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Domain.Entities.Notificaciones
{
    [DataContract]
    public enum TipoNotificacionEnum
    {
        [EnumMember]
        Convenio              
    }
}
