/*
 * Looks up the selected company through EmpresaLaboralService by its Id and, if it is found,
 * starts the declaration run and the annual-model calculation for it on thread-pool tasks.
 */
using System.Threading.Tasks;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
using Caliburn.Micro;
using DevExpress.Mvvm;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    public partial class CalculoDeclaracionesViewModel : DXDockingScreen, ICalculoDeclaracionesViewModel
    {
        public void CalcularDeclaraciones()
        {
            // With no company selected there is nothing to calculate, so the method returns
            // silently.
            if (SelectedEmpresa is null)
                return;

            var empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(SelectedEmpresa.Id);

            // A null lookup result also ends the method quietly, so neither task starts.
            if (empresaLaboral is null)
                return;


            // Neither task is awaited, so the two may run at the same time and the method returns
            // before either finishes.
            Task.Run(() => RunCalcularDeclaraciones(empresaLaboral));

            Task.Run(() => CalcularModelosAnuales(empresaLaboral));
        }
    }
}
