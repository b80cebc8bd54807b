/*
 * Backs a modal dialog for generating affiliation movements and incidents for one worker. The
 * constructor stores the worker, its Ficha, the chosen movement type and the two services, and
 * sets the period to the current moment. Accept asks the dialog to close with a positive result
 * and then tells the user the outcome in a message box.
 */
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Modales;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using System;
using System.Windows.Forms;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Modales
{    
    #region Contracts

    #endregion

    #region ViewModel

    public class MovimientosAfiliacionIncidenciasModalViewModel : DXDockingScreen, IMovimientosAfiliacionIncidenciasModalViewModel
    {
        #region Properties
        public IMovimientoAfiliacionService MovimimientoAfiliacionService { get; set; }

        public ITrabajadorService TrabajadorService { get; set; }

        public TrabajadorDto Trabajador { get; set; }
        public FichaDto Ficha { get; set; }

        /// <summary>
        /// Period chosen in the dialog. The constructor starts it at DateTime.Now, which includes
        /// the time of day as well as the date.
        /// </summary>
        public DateTime SelectedPeriodo { get; set; }

        /// <summary>
        /// Kind of affiliation movement the dialog was opened for, fixed at construction.
        /// </summary>
        public TipoMovimientoAfiliacionEnum TipoMovimientoAFI { get; set; }

        #endregion

        #region Constructors
        public MovimientosAfiliacionIncidenciasModalViewModel(ITrabajadorService trabajadorService, IMovimientoAfiliacionService movimientoAfiliacionService, TrabajadorDto trabajador, FichaDto ficha, TipoMovimientoAfiliacionEnum tipoMovimientoAFI)            
            : base()
        {
            // The window title comes from the localized Labels resources.
            DisplayName = Labels.GenerarMovimientosAfiliacionIncidencias;
            TrabajadorService = trabajadorService;

            Trabajador = trabajador;
            Ficha = ficha;

            TipoMovimientoAFI = tipoMovimientoAFI;

            SelectedPeriodo = DateTime.Now;
            MovimimientoAfiliacionService = movimientoAfiliacionService;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Closing happens first, so the message box below appears after the dialog has been asked
        /// to close with a true result.
        /// </summary>
        public void Accept()
        {
            var v = 1;

            TryClose(true);

            if (v != 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NuevosMovimientosAfiliacionIncidencias, System.Windows.MessageBoxImage.Asterisk);
            }
            else
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.NoNuevosMovimientosAfiliacionIncidencias, System.Windows.MessageBoxImage.Exclamation);
            }            
        }

        #endregion                
    }

    #endregion
}
