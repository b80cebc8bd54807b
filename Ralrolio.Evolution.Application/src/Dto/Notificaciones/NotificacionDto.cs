/*
 * Notification record mapped from Notificacion: text, type, addressee user, read flag, timestamp
 * and an action string, all as serialized auto-properties.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Domain.Entities.Notificaciones;
using System;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Notificaciones
{
    [MapFrom(typeof(Notificacion))]
    public class NotificacionDto : BaseDto
    {
        public NotificacionDto() { }

        /// <summary>
        /// These are plain auto-properties, so setting them raises no change notification.
        /// </summary>
        [DataMember]
        public string Descripcion { get; set; }
        [DataMember]
        public TipoNotificacionEnum TipoNotificacion { get; set; }
        [Clonable]
        [DataMember]
        public RalrolioUserListDto RalrolioUser { get; set; }
        [DataMember]
        public bool Leido { get; set; }
        [DataMember]
        public DateTime Fecha { get; set; }
        [DataMember]
        public string Accion { get; set; }
    }
}
