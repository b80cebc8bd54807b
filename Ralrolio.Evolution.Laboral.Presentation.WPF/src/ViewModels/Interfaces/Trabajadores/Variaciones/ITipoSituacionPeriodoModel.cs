/*
 * Contract for a screen that edits period-situation variations: callers choose the variation type,
 * the year and the month, then hand in a VariacionPeriodoITDto.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones
{
    public interface ITipoSituacionPeriodoModel : IScreen
    {
        bool CambiarTipoVariacion(TipoSituacionPeriodoEnum tipo);
        /// <summary>
        /// Same period signature as IGrupoDiaYHoraModel.CambiarPeriodo: a year number and a
        /// MesesDelAnyo month.
        /// </summary>
        bool CambiarPeriodo(int anyo, MesesDelAnyo mes);
        void CambiarVariacion(VariacionPeriodoITDto incidenciaSeleccionada);
    }
}
