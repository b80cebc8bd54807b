using System.Linq;
using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The master contract clauses (menu "ClausulasContratos"). A clause that centres' or workers'
    /// contracts carry is deleted, once the user agrees, with those links and its places in the
    /// contract templates.
    /// </summary>
    [AccessPermissionRestriction("AccesoClausulas")]
    [EditPermissionRestriction("CrudClausulas")]
    public class EditableListClausulasContratoViewModel : BaseReferencedEditableListViewModel<ClausulaContratoDto>, IEditPermissionRestriction
    {
        public EditableListClausulasContratoViewModel(IClausulaContratoService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        protected override void DeleteWithReferences(ClausulaContratoDto dto)
        {
            var service = (IClausulaContratoService)Service;
            service.BorrarClausulasAsociadas(
                service.GetAllClausulasTrabajadores().Where(c => c.ClausulaContratoMaestro?.Id == dto.Id).ToList(),
                service.GetAllClausulasCentros().Where(c => c.ClausulaContratoMaestro?.Id == dto.Id).ToList(),
                service.GetAllClausulasAsignadasContratoes().Where(c => c.ClausulaAsignada?.Id == dto.Id).ToList());
            Service.Delete(dto.Id);
        }
    }
}
