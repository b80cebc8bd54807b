/*
 * Loads the senders at construction and picks the first; the sender setter then fetches that
 * sender's companies, and every later sender change fetches them again. Save checks for a sender
 * and a complete chosen company. It then builds the folder from the sender's SILTRA installation
 * directory and a configured subfolder, creates it, and has the service write the file for the
 * company's centres with the chosen communication type. Finally it shows the name and folder of
 * the path the service returned.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra
{
    /// <summary>
    /// Writes the bank-details communication (XML) of the chosen company's centres sent by the
    /// chosen sender into the sender's SILTRA request folder.
    /// </summary>
    [AccessPermissionRestriction("AccesoComunicacionDatosBancarios")]
    public class ComunicacionDatosBancariosViewModel : ToolbarEmptyViewModel
    {
        private readonly ISiltraService service;
        private AutorizadoSistemaRedDto autorizado;
        private IList<EmpresaComunicacionDatosBancariosDto> empresas;
        private EmpresaComunicacionDatosBancariosDto empresaSeleccionada;
        private TipoComunicacionDatosBancariosEnum tipoComunicacion;

        public ComunicacionDatosBancariosViewModel(ISiltraService service)
        {
            this.service = service;
            this.DisplayName = Labels.ComunicacionDatosBancarios;
            this.Autorizados = service.GetAutorizados();
            // With no senders, Autorizado is set to null, and its setter still asks the service
            // for companies with that null value.
            this.Autorizado = this.Autorizados.FirstOrDefault();
        }

        public IList<AutorizadoSistemaRedDto> Autorizados { get; private set; }

        public AutorizadoSistemaRedDto Autorizado
        {
            get { return this.autorizado; }
            set
            {
                this.autorizado = value;
                this.NotifyOfPropertyChange(() => this.Autorizado);
                // Runs on every assignment, even when the same sender is set again, since there is
                // no equality check.
                RunWithLoading(() => this.Empresas = this.service.GetEmpresasComunicacionDatosBancarios(value));
            }
        }

        public IList<EmpresaComunicacionDatosBancariosDto> Empresas
        {
            get { return this.empresas; }
            set
            {
                this.empresas = value;
                this.NotifyOfPropertyChange(() => this.Empresas);
            }
        }

        public EmpresaComunicacionDatosBancariosDto EmpresaSeleccionada
        {
            get { return this.empresaSeleccionada; }
            set
            {
                this.empresaSeleccionada = value;
                this.NotifyOfPropertyChange(() => this.EmpresaSeleccionada);
            }
        }

        public TipoComunicacionDatosBancariosEnum TipoComunicacion
        {
            get { return this.tipoComunicacion; }
            set
            {
                this.tipoComunicacion = value;
                this.NotifyOfPropertyChange(() => this.TipoComunicacion);
            }
        }

        public override void Save()
        {
            if (this.Autorizado == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.AutorizadoError);
                return;
            }

            // A centre without a bank account is listed as incomplete: nothing is written for its company.
            if (this.EmpresaSeleccionada == null || this.EmpresaSeleccionada.Incomplete)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ComunicacionDatosBancariosError);
                return;
            }

            string path = null;
            RunWithLoading(() =>
            {
                // The subfolder name is read from the configuration key
                // Siltra_Subcarpeta_Ficheros_Solicitud and joined under the sender's installation
                // folder.
                string directorio = Path.Combine(this.Autorizado.DirectorioInstalacionSiltra, ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_Solicitud"));
                // CreateDirectory also creates missing parent folders and leaves an existing
                // folder as it is, so the service always gets an existing folder.
                Directory.CreateDirectory(directorio);
                // Only the chosen company's centres are passed. The returned path is kept for the
                // message below.
                path = this.service.GenerarFicheroComunicacionDatosBancarios(this.EmpresaSeleccionada.Centros, this.Autorizado, this.TipoComunicacion, directorio);
            });

            // The returned path is split into file name and folder to fill the FicheroGeneradoEn
            // format.
            DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Labels.FicheroGeneradoEn, Path.GetFileName(path), Path.GetDirectoryName(path)));
        }
    }
}
