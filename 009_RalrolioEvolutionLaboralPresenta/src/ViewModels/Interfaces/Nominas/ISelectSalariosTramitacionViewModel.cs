using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Presentation.WPF.ProcessWindows;
using Ralrolio.Evolution.Presentation.WPF.ViewModels.Interfaces.Admin;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas
{
    /// <summary>
    /// Docking screen for choosing the worker record a back-pay period applies to.
    /// </summary>
    public interface ISelectSalariosTramitacionViewModel : IDXDockingScreen
    {
        /// <summary>
        /// List DTO of the chosen record, readable by the caller once selection is made.
        /// </summary>
        FichaListDto SelectedFicha { get; set; }
    }
}
