/*
 * Specialises the shared cotización edit view model for CotizacionRegimenAgrarioDto and adds no
 * behaviour of its own.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Messages.Cotizacion;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    public class EditAgrarioCotizacionViewModel : BaseEditCotizacionViewModel<CotizacionRegimenAgrarioDto>
    {
        /// <summary>
        /// Hands every argument unchanged to the base constructor.
        /// </summary>
        public EditAgrarioCotizacionViewModel(ICotizacionService<CotizacionRegimenAgrarioDto> service, IEventAggregator eventAggregator, CotizacionRegimenAgrarioDto currentItem, EditCotizacionViewModel parent) : base(service, eventAggregator, currentItem, parent)
        {
        }
    }
}
