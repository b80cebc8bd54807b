/*
 * Master-detail list view model for formula DTOs, with EditFormulaViewModel as the detail editor,
 * gated by the AccesoFormula access and CrudFormula edit permission attributes.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Caliburn.Micro;
using DevExpress.Mvvm;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    [AccessPermissionRestriction("AccesoFormula")]
    [EditPermissionRestriction("CrudFormula")]
    public class ListFormulaViewModel : BaseListMasterDetailViewModel<FormulaDto, EditFormulaViewModel>, IListFormulaViewModel
    {
        public ListFormulaViewModel(IFormulaService service, IEventAggregator eventAggregator, ILayoutService layoutService) : base(service, eventAggregator, layoutService)
        {
            // Keeps the same service instance given to the base, typed as IFormulaService.
            FormulaService = service;
        }

        private IFormulaService FormulaService { get; set; }

        /// <summary>
        /// The override has an empty body and does not call the base handler, so a
        /// SelectedEmpresaChanged message has no effect on this list.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
        }
    }
}
