/*
 * Contract for a popup screen about worker leaves, exposing the record it works on and a settable
 * Guardado flag.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Bajas
{
    public interface IPopupBajasViewModel : IScreen
    {
        bool Guardado { get; set; }
        /// <summary>
        /// Getter only, so callers can read the record but not replace it through this interface.
        /// </summary>
        FichaDto SelectedFicha { get; }
    }
}
