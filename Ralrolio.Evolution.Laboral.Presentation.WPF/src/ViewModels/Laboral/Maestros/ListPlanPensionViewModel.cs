/*
 * Provides the master-detail list view model for PlanPensionDto records, with
 * EditPlanPensionViewModel as the detail editor. The constructor hands all its dependencies to the
 * generic base class. The class exposes the base edit flag through IEditPermissionRestriction and
 * replaces the base handler for SelectedEmpresaChanged.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using System.Windows;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    [AccessPermissionRestriction("AccesoPlanPension")]
    [EditPermissionRestriction("CrudPlanPension")]
    public class ListPlanPensionViewModel : BaseListMasterDetailViewModel<PlanPensionDto, EditPlanPensionViewModel>, IListPlanPensionViewModel, IEditPermissionRestriction
    {
        private IPlanPensionService PlanPensionService { get; set; }

        /// <summary>
        /// Forwards both get and set to the base property, so a value set through the interface is
        /// the one the base class reads.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get { return base.EditDisabledByPermissions; }
            set
            {
                base.EditDisabledByPermissions = value;
            }
        }

        public ListPlanPensionViewModel(IPlanPensionService service, IEventAggregator eventAggregator, ILayoutService layoutService) : base(service, eventAggregator, layoutService)
        {
            this.PlanPensionService = service;
        }

        /// <summary>
        /// Empty override: when a SelectedEmpresaChanged message arrives, none of the base class
        /// handling for it runs in this list.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message) { }
    }
}
