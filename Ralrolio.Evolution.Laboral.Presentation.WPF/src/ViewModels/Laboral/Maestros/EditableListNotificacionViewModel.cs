using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Notificaciones;
using Ralrolio.Evolution.Application.Services.Interfaces.Notificacion;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The signed-in user's notifications (menu "Notificaciones"), the agreements' ones brought up
    /// to date first; marking them read is saved, as is deleting them.
    /// </summary>
    [AccessPermissionRestriction("AccesoNotificacion")]
    public class EditableListNotificacionViewModel : BaseEditableListViewModel<NotificacionDto>
    {
        public EditableListNotificacionViewModel(INotificacionService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        public override void GetItems()
        {
            var usuario = RalrolioUserProvider.GetCurrentUser();
            ((INotificacionService)Service).HasNotificacionesConvenio(usuario);
            ItemsList = new ObservableCollection<NotificacionDto>(Service.GetAll()
                .Where(n => n.RalrolioUser != null && n.RalrolioUser.Id == usuario.Id)
                .OrderByDescending(n => n.Fecha));
        }

        /// <summary>
        /// Notifications are made by the program, not by hand.
        /// </summary>
        public override void New()
        {
        }
    }
}
