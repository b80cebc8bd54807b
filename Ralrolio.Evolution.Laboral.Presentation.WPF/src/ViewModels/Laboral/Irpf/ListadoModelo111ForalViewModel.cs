/*
 * Defines a view model for the foral list of Modelo 111 results that adds nothing to
 * ListadoModelo111ViewModel. All four constructor arguments go unchanged to the base class, so
 * loading, display and commands all come from it.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    using System.Windows;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
    using Caliburn.Micro;
    using DTDeclaraciones = Ralrolio.Evolution.Domain.Entities.Declaraciones;

    /// <summary>
    /// Implementing IListadoModelo111ViewModel again here lets code that expects the interface
    /// receive this type in place of the base list.
    /// </summary>
    public class ListadoModelo111ForalViewModel : ListadoModelo111ViewModel, IListadoModelo111ViewModel
    {
        public ListadoModelo111ForalViewModel(IDeclaracionService declaracionService, IEmpresaLaboralService empresaLaboralService, Modelo111Dto modeloCalculado, string modulo)
            : base(declaracionService, empresaLaboralService, modeloCalculado, modulo)
        {
        }
    }
}
