/*
 * Contract for a docking-screen view model that holds one chosen date and a map from dates to text
 * labels.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Modales
{
    public interface ISelectedDateTimeViewModel : IDXDockingScreen
    {
        DateTime SelectedFecha { get; set; }
        /// <summary>
        /// Keyed by DateTime, so each exact date and time value can appear at most once.
        /// </summary>
        Dictionary<DateTime, string> SelectedDateTimes { get; set; }
    }
}
