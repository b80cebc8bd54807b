using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The annotation types. A type that annotations carry is taken off them (they stay) and deleted once
    /// the user agrees.
    /// </summary>
    [AccessPermissionRestriction("AccesoTipoAnotacion")]
    [EditPermissionRestriction("CrudTipoAnotacion")]
    public class EditableListTipoAnotacionViewModel : BaseReferencedEditableListViewModel<TipoAnotacionDto>, IEditPermissionRestriction
    {
        public EditableListTipoAnotacionViewModel(ITipoAnotacionService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        protected override void DeleteWithReferences(TipoAnotacionDto dto)
        {
            ((ITipoAnotacionService)Service).EliminarAnotacionAsociadas(dto);
            Service.Delete(dto.Id);
        }
    }
}
