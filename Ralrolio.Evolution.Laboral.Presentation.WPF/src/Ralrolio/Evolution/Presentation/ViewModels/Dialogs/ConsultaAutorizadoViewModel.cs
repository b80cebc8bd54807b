/*
 * View model for a dialog whose three flags, fixed at construction, tell the view which inputs to
 * show. After the dialog closes, the caller reads CCCEmpresa, NAFTrabajador and TipoDocumento.
 * DialogResult becomes OK only when Accept ran.
 */
using DialogResult = System.Windows.Forms.DialogResult;
using Caliburn.Micro;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Presentation.ViewModels.Interfaces.Dialog;

namespace Ralrolio.Evolution.Presentation.ViewModels.Dialogs
{
    /// <summary>
    /// The dialog asking the data of an authorised party's query; each field shows only when the query needs it.
    /// </summary>
    public class ConsultaAutorizadoViewModel : Screen, IConsultaAutorizadoViewModel
    {
        public ConsultaAutorizadoViewModel(bool pedirCCCEmpresa, bool pedirNAFTrabajador, bool pedirTipoDocumento)
        {
            PedirCCCEmpresa = pedirCCCEmpresa;
            PedirNAFTrabajador = pedirNAFTrabajador;
            PedirTipoDocumento = pedirTipoDocumento;
            // Starts as Cancel, so a dialog closed by any route other than Accept reads as
            // cancelled.
            DialogResult = DialogResult.Cancel;
        }

        public bool PedirCCCEmpresa { get; private set; }

        public bool PedirNAFTrabajador { get; private set; }

        public bool PedirTipoDocumento { get; private set; }

        public DialogResult DialogResult { get; private set; }

        public string CCCEmpresa { get; set; }

        public string NAFTrabajador { get; set; }

        public TipoDocumentoNifEnum? TipoDocumento { get; set; }

        /// <summary>
        /// No input is checked here. Accept closes the dialog even when a requested field is empty.
        /// </summary>
        public void Accept()
        {
            DialogResult = DialogResult.OK;
            TryClose(true);
        }

        public void Cancel()
        {
            // Leaves DialogResult untouched, so it stays Cancel.
            TryClose(false);
        }
    }
}
