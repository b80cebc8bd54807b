using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The job positions of the workers' records and the agreements' categories. A position in use is
    /// taken off them and deleted once the user agrees.
    /// </summary>
    [AccessPermissionRestriction("AccesoPuestoTrabajo")]
    [EditPermissionRestriction("CrudPuestoTrabajo")]
    public class EditableListPuestosDeTrabajoViewModel : BaseReferencedEditableListViewModel<PuestoTrabajoDto>, IEditPermissionRestriction
    {
        public EditableListPuestosDeTrabajoViewModel(IPuestoTrabajoService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        protected override void DeleteWithReferences(PuestoTrabajoDto dto)
        {
            ((IPuestoTrabajoService)Service).DeleteReferences(dto.Id);
            Service.Delete(dto.Id);
        }
    }
}
