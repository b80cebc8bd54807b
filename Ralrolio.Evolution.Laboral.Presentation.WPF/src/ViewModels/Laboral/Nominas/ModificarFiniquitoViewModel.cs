using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas
{
    /// <summary>
    /// The settlement (finiquito) figures of a worker's termination, shown before the payslip is
    /// calculated so the user can change them; Accept goes on with the calculation, closing the
    /// dialog stops it.
    /// </summary>
    public class ModificarFiniquitoViewModel : DXDockingScreen
    {
        public ModificarFiniquitoViewModel(ITrabajadorService trabajadorService, INominasService nominasService, FichaDto ficha,
            TrabajadorDto trabajador, CalculoFiniquitos calculoFiniquitos)
        {
            Ficha = ficha;
            Trabajador = trabajador;
            CalculoFiniquitos = calculoFiniquitos;
            DisplayName = string.Format("{0} - {1}", trabajador, ficha.Numero);
        }

        public FichaDto Ficha { get; private set; }

        public TrabajadorDto Trabajador { get; private set; }

        /// <summary>
        /// Edited in place: the payslip calculation takes this same object.
        /// </summary>
        public CalculoFiniquitos CalculoFiniquitos { get; private set; }

        public void Accept()
        {
            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
