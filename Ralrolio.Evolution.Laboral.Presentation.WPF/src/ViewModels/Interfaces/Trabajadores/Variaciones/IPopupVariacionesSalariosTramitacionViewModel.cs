/*
 * Contract for a popup editing a salarios de tramitación variation, with settable start, end and
 * FechaDevengo dates and a method that loads an existing variation.
 */
using System;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones
{
    public interface IPopupVariacionesSalariosTramitacionViewModel : IScreen
    {
        DateTime FechaInicio { get; set; }
        DateTime FechaFin { get; set; }
        DateTime FechaDevengo { get; set; }
        void SeleccionarVariacion(VariacionSalariosTramitacionDto variacion);
    }
}
