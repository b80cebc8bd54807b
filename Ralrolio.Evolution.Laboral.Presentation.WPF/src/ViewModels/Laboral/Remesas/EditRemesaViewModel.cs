using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Remesas
{
    /// <summary>
    /// One payment batch of ListRemesaViewModel: its data (payment date and method, concept, state,
    /// kinds of pay it includes) and its workers with their amounts; saving stores it.
    /// </summary>
    public class EditRemesaViewModel : BaseEditViewModel<RemesaDto>
    {
        public EditRemesaViewModel(IRemesaService service, IEventAggregator eventAggregator, RemesaDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
        }
    }
}
