/*
 * Shows PorcentajeIRPF records as a master-detail list by passing its service, event aggregator
 * and layout service to the generic base list, typed on the detail DTO, list DTO and edit view
 * model.
 */
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// Access and editing are gated by two separate permission names.
    /// </summary>
    [AccessPermissionRestriction("AccesoPorcentajesIRPF")]
    [EditPermissionRestriction("CrudPorcentajesIRPF")]
    public class ListPorcentajeIRPFViewModel : BaseListMasterDetailViewModel<PorcentajeIRPFDto, PorcentajeIRPFListDto, EditPorcentajeIRPFViewModel>, IPermissionRestriction
    {
        public ListPorcentajeIRPFViewModel(IPorcentajeIRPFService service, IEventAggregator eventAggregator, ILayoutService layoutService):
            base(service, eventAggregator, layoutService)
        {
        }

        /// <summary>
        /// Empty override, so a SelectedEmpresaChanged message does nothing here.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
          
        }
    }
}
