/*
 * Contract for a docking-screen view model in which one worker record is selected through a
 * settable property.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas
{
    public interface ISelectSalariosTramitacionViewModel : IDXDockingScreen
    {
        FichaListDto SelectedFicha { get; set; }
    }
}
