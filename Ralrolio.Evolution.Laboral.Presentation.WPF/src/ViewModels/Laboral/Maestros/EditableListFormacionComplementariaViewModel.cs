using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The training courses (menu "FormacionComplementaria") a worker's training is chosen from. A
    /// course that workers hold is deleted with their links once the user agrees.
    /// </summary>
    [AccessPermissionRestriction("AccesoFormacionComplementaria")]
    [EditPermissionRestriction("CrudFormacionComplementaria")]
    public class EditableListFormacionComplementariaViewModel : BaseReferencedEditableListViewModel<FormacionComplementariaDto>, IEditPermissionRestriction
    {
        public EditableListFormacionComplementariaViewModel(IFormacionComplementariaService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        protected override void DeleteWithReferences(FormacionComplementariaDto dto)
        {
            ((IFormacionComplementariaService)Service).BorrarFormacionComplementariaTrabajador(dto.Id);
            Service.Delete(dto.Id);
        }
    }
}
