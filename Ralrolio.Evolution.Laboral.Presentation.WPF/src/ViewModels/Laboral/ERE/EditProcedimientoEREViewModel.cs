using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.ERE;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.ERE
{
    /// <summary>
    /// The detail of a collective dismissal/suspension procedure (ERE) opened from
    /// ListProcedimientoEREViewModel: its dates, kind, cause and the workers it covers.
    /// </summary>
    [EditPermissionRestriction("CrudProcedimientosERE")]
    public class EditProcedimientoEREViewModel : BaseEditViewModel<ProcedimientoEREDto, ProcedimientoEREDto>, IEditPermissionRestriction
    {
        public EditProcedimientoEREViewModel(IEREService service, IEventAggregator eventAggregator, ProcedimientoEREDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
        }
    }
}
