using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The common preferences (menu "Preferencias"): mail server, folders, the advisory firm and
    /// the product licence key, which the service stores encrypted. A new one until first saved.
    /// </summary>
    [EditPermissionRestriction("CrudPreferencias")]
    [AccessPermissionRestriction("AccesoPreferencias")]
    public class EditPreferenciaViewModel : BaseEditViewModel<PreferenciaDto>, IEditPermissionRestriction
    {
        public EditPreferenciaViewModel(IPreferenciaService service, IEventAggregator eventAggregator)
            : base(service, eventAggregator, null)
        {
            SelectedItem = service.GetPreferenciasComun();
        }
    }
}
