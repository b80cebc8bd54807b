using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The CNAE code tables by year and month (menu "CodigosCnae"), each opened in
    /// EditCodigoCNAEViewModel.
    /// </summary>
    [AccessPermissionRestriction("AccesoCodigosCNAE")]
    [EditPermissionRestriction("CrudCodigosCNAE")]
    public class ListCodigoCNAEViewModel : BaseListMasterDetailViewModel<CodigoCNAEDto, EditCodigoCNAEViewModel>, IPermissionRestriction
    {
        public ListCodigoCNAEViewModel(ICodigoCNAEService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        /// <summary>
        /// They are the same for every company.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
        }
    }
}
