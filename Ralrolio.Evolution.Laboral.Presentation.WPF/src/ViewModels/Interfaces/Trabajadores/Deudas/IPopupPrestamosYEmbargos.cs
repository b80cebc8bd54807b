/*
 * Contract for a screen that handles loans and garnishments for one worker.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Deudas
{
    /// <summary>
    /// Unlike its sibling interfaces, the name has no ViewModel suffix, but it is still a
    /// Caliburn.Micro screen.
    /// </summary>
    public interface IPopupPrestamosYEmbargos : IScreen
    {
        /// <summary>
        /// Getter only, so callers can inspect the worker's debt data but cannot swap the object
        /// through this interface.
        /// </summary>
        TrabajadorDeudasDto Trabajador { get; }
    }
}
