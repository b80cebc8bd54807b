using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Messages.Cotizacion;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// Edits the general contribution record (year, starting month, regime and rates). The regime
    /// editors opened under it are told of every change of the record and are saved with it.
    /// </summary>
    public class EditCotizacionViewModel : BaseEditViewModel<BaseCotizacionDto>
    {
        private readonly IList<DXDockingScreen> detalles = new List<DXDockingScreen>();

        public EditCotizacionViewModel(ICotizacionService<BaseCotizacionDto> service, IEventAggregator eventAggregator, BaseCotizacionDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
        }

        /// <summary>
        /// The regime editors whose parent is this screen.
        /// </summary>
        public IEnumerable<DXDockingScreen> Detalles => detalles;

        public void AddDetalle(DXDockingScreen detalle)
        {
            detalles.Add(detalle);
        }

        public override void OnPropertyChanged(object changed, PropertyChangedEventArgs eventArgs)
        {
            base.OnPropertyChanged(changed, eventArgs);
            EventAggregator.PublishOnUIThread(new BaseCotizacionModified(SelectedItem));
        }

        /// <summary>
        /// Saves the record and then each regime editor; stops at the first that fails.
        /// </summary>
        public override bool Save()
        {
            return base.Save() && detalles.All(x => x.Save());
        }
    }
}
