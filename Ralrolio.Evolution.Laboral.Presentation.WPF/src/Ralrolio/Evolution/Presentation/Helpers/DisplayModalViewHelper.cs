using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Presentation.ViewModels.Dialogs;
using Ralrolio.Evolution.Presentation.ViewModels.Interfaces.Dialog;

namespace Ralrolio.Evolution.Presentation.Helpers
{
    /// <summary>
    /// Modal dialogs shared by the screens that talk to the social-security services.
    /// </summary>
    public static class DisplayModalViewHelper
    {
        /// <summary>
        /// Asks for one of the current user's digital certificates; null when none is chosen.
        /// </summary>
        public static CertificadoDto ShowSelectedCertificado()
        {
            var certificados = ContainerBootstrapper.Resolve<ICertificadoDigitalService>().GetCertificados(RalrolioUserProvider.GetCurrentUser());
            var viewModel = new SeleccionCertificadoViewModel(certificados);
            ShowDialog(viewModel);
            return viewModel.DialogResult == System.Windows.Forms.DialogResult.OK ? viewModel.SelectedCertificado : null;
        }

        /// <summary>
        /// Asks the data of an authorised party's query; only the fields asked for are shown.
        /// </summary>
        public static IConsultaAutorizadoViewModel ShowConsultaAutorizado(bool pedirCCCEmpresa, bool pedirNAFTrabajador, bool pedirTipoDocumento)
        {
            var viewModel = new ConsultaAutorizadoViewModel(pedirCCCEmpresa, pedirNAFTrabajador, pedirTipoDocumento);
            ShowDialog(viewModel);
            return viewModel;
        }

        private static void ShowDialog(object viewModel)
        {
            IWindowManager windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            System.Windows.Application.Current.Dispatcher.Invoke(() => windowManager.ShowDialog(viewModel));
        }
    }
}
