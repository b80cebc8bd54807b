/*
 * Contract for a docking-screen view model that shows the outcome of a payroll simulation. Beyond
 * the docking-screen members it inherits, it exposes one flag that governs whether the results are
 * shown.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using DevExpress.Xpf.LayoutControl;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas
{
    public interface IResultadoSimulacionNominasViewModel : IDXDockingScreen
    {
        /// <summary>
        /// Has a setter, so callers outside the view model can hide or reveal the results.
        /// </summary>
        bool MostrarResultados { get; set; }
    }
}
