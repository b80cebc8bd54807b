using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// Base of the editors of a regime's contribution rates: it saves through the regime's
    /// service, listens to the messages its subclass handles and is saved with its parent record.
    /// </summary>
    public abstract class BaseEditCotizacionViewModel<T> : BaseEditViewModel<T>
        where T : BaseCotizacionDto, new()
    {
        protected BaseEditCotizacionViewModel(ICotizacionService<T> service, IEventAggregator eventAggregator, T currentItem, EditCotizacionViewModel parent)
            : base(service, eventAggregator, currentItem)
        {
            ParentCotizacion = parent;
            parent?.AddDetalle(this);
            // Subscribed from the start: the parent's changes must reach the editor even while
            // it is not the active tab.
            eventAggregator.Subscribe(this);
        }

        /// <summary>
        /// The general record this editor belongs to.
        /// </summary>
        public EditCotizacionViewModel ParentCotizacion { get; }
    }
}
