/*
 * Edits a CotizacionRegimenMarDto through the shared base edit view model. Whenever it handles a
 * BaseCotizacionModified message, it copies the regime, start month and year from the message's
 * base DTO into the selected item.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Messages.Cotizacion;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    public class EditMarCotizacionViewModel : BaseEditCotizacionViewModel<CotizacionRegimenMarDto>, 
                                              IHandle<BaseCotizacionModified>
    {
        public EditMarCotizacionViewModel(ICotizacionService<CotizacionRegimenMarDto> service, IEventAggregator eventAggregator, CotizacionRegimenMarDto currentItem, EditCotizacionViewModel parent) : base(service, eventAggregator, currentItem, parent)
        {
        }

        public void Handle(BaseCotizacionModified message)
        {
            // IsNotifying is false while the three values are copied and is set back to true after
            // the last one.
            this.SelectedItem.IsNotifying = false;
            this.SelectedItem.Regimen = message.BaseCotizacionDto.Regimen;
            this.SelectedItem.MesInicioAplicacion = message.BaseCotizacionDto.MesInicioAplicacion;
            this.SelectedItem.Ejercicio = message.BaseCotizacionDto.Ejercicio;
            this.SelectedItem.IsNotifying = true;
        }
    }
}
