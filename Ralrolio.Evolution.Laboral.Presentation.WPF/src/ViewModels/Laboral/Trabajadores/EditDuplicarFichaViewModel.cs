/*
 * Collects the reason for duplicating a ficha through two bool flags. Accept sets Aceptado and
 * closes with true only when at least one flag is set; otherwise it shows a message and the screen
 * stays open. Cancel closes with false and leaves Aceptado unchanged.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class EditDuplicarFichaViewModel : DXDockingScreen, IEditDuplicarFichaViewModel
    {
        public bool NuevaContratacion { get; set; }
        public bool VariacionCondicionesContrato { get; set; }
        /// <summary>
        /// Set only by a successful Accept, so true here means at least one of the two flags was
        /// chosen.
        /// </summary>
        public bool Aceptado { get; set; }


        public EditDuplicarFichaViewModel()
        {
            DisplayName = Labels.RazonDuplicacionFicha;
        }

        public void Accept()
        {
           
            // Both flags may be true at once; nothing here limits the choice to one.
            if (NuevaContratacion
                || VariacionCondicionesContrato
                )
            {
                Aceptado = true;
                this.TryClose(true);
            }
            else
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.EscribaRazonDuplicacionFichaOCancele);
            
        }

        public void Cancel()
        {
            this.TryClose(false);
        }
    }
}
