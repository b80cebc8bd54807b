/*
 * Contract for a screen that edits a special salary-concept variation, switched between kinds
 * through CambiarTipoVariacion.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones
{
    public interface ITipoConceptoSalarialEspecialModel : IScreen
    {
        /// <summary>
        /// Returns a bool that callers can check after asking for the given
        /// TipoConceptoSalarialEnum.
        /// </summary>
        bool CambiarTipoVariacion(TipoConceptoSalarialEnum tipo);
    }
}
