using Caliburn.Micro;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// A certificate opened from ListCertificadoViewModel. With a certificate file and its password
    /// given, the save first uploads it to the subcontractor gateway (a certificate without a serial)
    /// or replaces there the one of its serial, and keeps the serial the gateway gives back.
    /// </summary>
    [EditPermissionRestriction("CrudControlCertificados")]
    public class EditCertificadoViewModel : BaseEditViewModel<CertificadoDto>, IEditPermissionRestriction
    {
        private string rutaCertificado;
        private string password;

        public EditCertificadoViewModel(ICertificadoDigitalService service, IEventAggregator eventAggregator, CertificadoDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
        }

        private ICertificadoDigitalService CertificadoService => (ICertificadoDigitalService)Service;

        /// <summary>
        /// The certificate file (.pfx) to send; none keeps the one on the gateway.
        /// </summary>
        public string RutaCertificado
        {
            get { return rutaCertificado; }
            set { rutaCertificado = value; NotifyOfPropertyChange(() => RutaCertificado); }
        }

        public string Password
        {
            get { return password; }
            set { password = value; NotifyOfPropertyChange(() => Password); }
        }

        public override bool Save()
        {
            if (SelectedItem != null && !string.IsNullOrEmpty(RutaCertificado))
            {
                SelectedItem.Serial = RunWithLoading(() => string.IsNullOrEmpty(SelectedItem.Serial)
                    ? CertificadoService.SubirCertificadoDigital(RutaCertificado, Password, SelectedItem)
                    : CertificadoService.ModificarCertificadoDigital(RutaCertificado, Password, SelectedItem));
                RutaCertificado = null;
                Password = null;
            }
            return base.Save();
        }
    }
}
