/*
 * Contract for a popup that edits day-and-hour variations and exposes an inner IGrupoDiaYHoraModel
 * through GrupoDiaYHora.
 */
using System.Windows;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones
{
    public interface IPopupVariacionesDiaYHoraViewModel : IScreen
    {
        /// <summary>
        /// Takes a WPF Visibility value; in WPF, Collapsed frees layout space while Hidden keeps
        /// it.
        /// </summary>
        void SetFechasVisibility(Visibility visibilidad);
        void SeleccionarVariacion(VariacionDiaYHoraDto variacion);
        /// <summary>
        /// A method rather than a property, returning the inner day-and-hour screen.
        /// </summary>
        IGrupoDiaYHoraModel GrupoDiaYHora();
    }
}
