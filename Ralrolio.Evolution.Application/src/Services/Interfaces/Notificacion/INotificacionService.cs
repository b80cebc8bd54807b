using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Notificaciones;
using Ralrolio.Evolution.Application.Dto.Security;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Notificacion
{
    /// <summary>
    /// Notification service contract that adds HasNotificacionesConvenio, which takes a user and
    /// returns an int rather than a bool.
    /// </summary>
    public interface INotificacionService : IBaseService<NotificacionDto>
    {
        int HasNotificacionesConvenio(RalrolioUserDto currentUser);
    }
}
