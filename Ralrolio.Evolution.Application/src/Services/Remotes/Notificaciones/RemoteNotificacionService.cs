/*
 * Implements INotificacionService for Notificacion entities and NotificacionDto objects on top of
 * RemoteBaseService. It adds one query that passes the current user through the inherited Invoke.
 */
using System.Linq.Expressions;
using Ralrolio.Evolution.Application.Dto.Notificaciones;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces.Notificacion;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Domain.Entities.Notificaciones;

namespace Ralrolio.Evolution.Application.Services.Remotes.Notificaciones
{
    public class RemoteNotificacionService : RemoteBaseService<Notificacion, NotificacionDto, INotificacionService>,
        INotificacionService
    {
        public RemoteNotificacionService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        /// <summary>
        /// Returns an int rather than a bool. The value is whatever the wrapped
        /// HasNotificacionesConvenio call yields for currentUser, with no conversion here.
        /// </summary>
        public int HasNotificacionesConvenio(RalrolioUserDto currentUser)
        {
            return Invoke(p => p.HasNotificacionesConvenio(currentUser));
        }
    }
}
