using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// The authorised senders to the RED/SILTRA system (menu entry AutorizadosSistemaRed); a row
    /// opens in EditAutorizadosSistemaRedViewModel.
    /// </summary>
    [AccessPermissionRestriction("AccesoAutorizadosSistemaRED")]
    [EditPermissionRestriction("CrudAutorizadosSistemaRED")]
    public class ListAutorizadosSistemaRedViewModel : BaseListMasterDetailViewModel<AutorizadoSistemaRedDto, EditAutorizadosSistemaRedViewModel>
    {
        public ListAutorizadosSistemaRedViewModel(IAutorizadoSistemaRedService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        /// <summary>
        /// The senders are shared by every company, so a change of company leaves the list as it is.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
        }
    }
}
