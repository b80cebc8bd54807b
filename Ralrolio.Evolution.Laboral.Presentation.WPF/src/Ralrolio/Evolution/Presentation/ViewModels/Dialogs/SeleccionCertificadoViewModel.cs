/*
 * View model for a dialog that lists certificates and returns the one the user picked. Accept is
 * enabled only while a certificate is selected. DialogResult is OK only when Accept ran.
 */
using System.Collections.Generic;
using DialogResult = System.Windows.Forms.DialogResult;
using Caliburn.Micro;
using Ralrolio.Evolution.Application.Dto.Security;

namespace Ralrolio.Evolution.Presentation.ViewModels.Dialogs
{
    /// <summary>
    /// The dialog choosing the digital certificate a request to the social security is signed with.
    /// </summary>
    public class SeleccionCertificadoViewModel : Screen
    {
        private CertificadoDto selectedCertificado;

        public SeleccionCertificadoViewModel(IList<CertificadoDto> certificados)
        {
            // The list is kept as passed in.
            Certificados = certificados;
            DialogResult = DialogResult.Cancel;
        }

        public IList<CertificadoDto> Certificados { get; private set; }

        public CertificadoDto SelectedCertificado
        {
            get { return selectedCertificado; }
            set
            {
                selectedCertificado = value;
                NotifyOfPropertyChange(() => SelectedCertificado);
                // Raising CanAccept here keeps the Accept button's enabled state, bound through
                // Caliburn's Can-prefix convention, in step with the selection.
                NotifyOfPropertyChange(() => CanAccept);
            }
        }

        public DialogResult DialogResult { get; private set; }

        public bool CanAccept => SelectedCertificado != null;

        public void Accept()
        {
            DialogResult = DialogResult.OK;
            // Sets OK before closing so the caller sees it once the dialog returns.
            TryClose(true);
        }

        public void Cancel()
        {
            // DialogResult keeps its initial Cancel value.
            TryClose(false);
        }
    }
}
