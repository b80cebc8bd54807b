/*
 * Contract for a screen that edits a day-and-hour variation: callers switch its type and its year
 * and month, select an existing variation, and read the result back.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones
{
    public interface IGrupoDiaYHoraModel : IScreen
    {
        bool CambiarTipoVariacion(TipoDiaYHoraEnum tipo);
        bool CambiarPeriodo(int anyo, MesesDelAnyo mes);
        void SeleccionarVariacion(VariacionDiaYHoraDto variacion);
        /// <summary>
        /// Returns the base DTO type, so callers get the variation without knowing its concrete
        /// class.
        /// </summary>
        VariacionBaseDto GetVariacion();
    }
}
