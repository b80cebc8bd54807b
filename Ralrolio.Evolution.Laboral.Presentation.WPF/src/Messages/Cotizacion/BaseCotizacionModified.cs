/*
 * Carries a BaseCotizacionDto as a message payload; the parameterless constructor leaves the DTO
 * null until the settable property is assigned.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Messages.Cotizacion
{
    public class BaseCotizacionModified
    {
        public BaseCotizacionModified()
        {
        }

        public BaseCotizacionModified(BaseCotizacionDto baseCotizacionDto)
        {
            this.BaseCotizacionDto = baseCotizacionDto;
        }

        public BaseCotizacionDto BaseCotizacionDto { get; set; }
    }
}
