/*
 * Provides the master-detail list view model for PlantillaListadoDeCalculosDto records, with
 * EditPlantillaListadoDeCalculosViewModel as the detail editor. It passes its dependencies to the
 * generic base class and carries access and edit permission attributes. It does not implement
 * IEditPermissionRestriction itself.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Caliburn.Micro;
using Ralrolio.Core.Presentation.Restricters;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    [AccessPermissionRestriction("AccesoPlantillaListadoDeCalculos")]
    [EditPermissionRestriction("CrudPlantillaListadoDeCalculos")]
    public class ListPlantillaListadoDeCalculosViewModel : BaseListMasterDetailViewModel<PlantillaListadoDeCalculosDto, EditPlantillaListadoDeCalculosViewModel>, IListPlantillaListadoDeCalculosViewModel
    {
        private IPlantillaListadoDeCalculosService PlantillaListadoDeCalculosService { get; set; }

        public ListPlantillaListadoDeCalculosViewModel(IPlantillaListadoDeCalculosService service, IEventAggregator eventAggregator, ILayoutService layoutService) : base(service, eventAggregator, layoutService)
        {
            this.PlantillaListadoDeCalculosService = service;
        }
        /// <summary>
        /// Overrides the base handler with an empty body, so the base handling of
        /// SelectedEmpresaChanged never runs for this list.
        /// </summary>
        public override void Handle(Core.Presentation.Messages.SelectedEmpresaChanged message){ }
    }
}
