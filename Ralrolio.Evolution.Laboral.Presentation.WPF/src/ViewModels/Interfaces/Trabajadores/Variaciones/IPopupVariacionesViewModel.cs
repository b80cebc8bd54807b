/*
 * Contract for a popup that manages a list of variations. Variaciones holds them as base DTOs,
 * SeleccionarVariacion picks one, and Guardado is a settable flag.
 */
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones
{
    public interface IPopupVariacionesViewModel : IScreen
    {
        bool Guardado { get; set; }
        /// <summary>
        /// Getter only: callers cannot replace the collection, but because it is observable, items
        /// they add or remove reach bound views.
        /// </summary>
        ObservableCollection<VariacionBaseDto> Variaciones { get; }
        /// <summary>
        /// Takes the base type, so any variation subtype can be passed.
        /// </summary>
        void SeleccionarVariacion(VariacionBaseDto variacion);
    }
}
