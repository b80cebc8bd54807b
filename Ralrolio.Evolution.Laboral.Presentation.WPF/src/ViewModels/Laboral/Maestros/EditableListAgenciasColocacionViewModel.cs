using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The placement agencies (menu "AgenciasColocacion") of the workers' records. An agency that records
    /// hold is taken off them and deleted once the user agrees.
    /// </summary>
    [AccessPermissionRestriction("AccesoAgenciasColocacion")]
    [EditPermissionRestriction("CrudAgenciasColocacion")]
    public class EditableListAgenciasColocacionViewModel : BaseReferencedEditableListViewModel<AgenciaColocacionDto>, IEditPermissionRestriction
    {
        public EditableListAgenciasColocacionViewModel(IAgenciaColocacionService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        protected override void DeleteWithReferences(AgenciaColocacionDto dto)
        {
            ((IAgenciaColocacionService)Service).DesasignarYBorrarAgencia(dto.Id);
        }
    }
}
