/*
 * Lists the SILTRA RLC XML reply files found in the authorized sender's folder and turns each one
 * into a row. Each row holds the company, the period, the worker count, the control date, the
 * lines and a check of the file total against a computed amount. InitializeViewModel starts
 * RunInitializeViewModel on a background task. That method validates the folder and passes its
 * files to the inherited LoadFicheros, with LabelDeLaColeccion set to "RLC" first.
 * GetFicheroRespuesta is the override that parses one file and also adds month options to the
 * period list. Selected rows can be uploaded to AsesorDesk through ExportData, emailed as a zip
 * (PDF report plus XML) through ClickEnviar and RunClickEnviar, or previewed through
 * OpenSelectedFichero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Siltra;
using DevExpress.Xpf.Core;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Preview;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using DevExpress.XtraReports.UI;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros
{
    [AccessPermissionRestriction("AccesoLecturaFicherosRLC")]
    public class LecturaFicherosRLCViewModel : LecturaDocumentosSiltraViewModel, ILecturaFicherosRLCViewModel

    {
        /// <summary>
        /// The first two services go to the base class. The other four are kept in properties for
        /// the send, upload and company lookups done below.
        /// </summary>
        public LecturaFicherosRLCViewModel(IFicheroBasesService service,
          IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
          ILecturaFicheroRLCService lecturaFicheroRLCService,
          IAsesorDeskService asesorDeskService,
                    IPreferenciaService preferenciaService,
          IEmpresaLaboralService empresaLaboralService
            )
            : base(service, ralrolioAuthenticationProvider)
        {
            LecturaFicheroRLCService = lecturaFicheroRLCService;
            AsesorDeskService = asesorDeskService;
            PreferenciaService = preferenciaService;
            EmpresaLaboralService = empresaLaboralService;
        }

        private ILecturaFicheroRLCService LecturaFicheroRLCService { get; set; }
        private IAsesorDeskService AsesorDeskService { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        /// <summary>
        /// Read by GetRuta and ClickEnviar to find the company or common report folder and the mail
        /// settings of each company.
        /// </summary>
        public IPreferenciaService PreferenciaService { get; set; }

        /// <summary>
        /// The cast requires the service to also implement IFicheroSiltraService. The selected file
        /// is filled in place with the DCL bases and contributions.
        /// </summary>
        protected override void SelectedFicheroChanged()
        {
            // RunWithLoading with SplashScreenLock.Start keeps the loading screen up while the
            // service fills the row held in the selectedFichero field.
            this.RunWithLoading(() =>
                               {
                                   ((IFicheroSiltraService)this.FicheroBasesService).GetBasesCuotasDCLRLC(selectedFichero);
                               }, SplashScreenLock.Start);
        }


        /// <summary>
        /// Clearing the selection first means no stale row stays bound while the list is rebuilt.
        /// The rest runs on a thread-pool task so the file scan does not block the UI thread.
        /// </summary>
        protected override void InitializeViewModel()
        {
            SelectedFichero = null;
            Task.Factory.StartNew(() =>
                                  {
                                      this.RunInitializeViewModel();
                                  });
        }

        /// <summary>
        /// Every exit path puts GeneralPanelVisibility back to Visible and LoadingIndicatorVisible
        /// back to false, which undoes the first two lines. LabelDeLaColeccion must be set before
        /// LoadFicheros, because GetFicheroRespuesta passes it to GetLineasDeFichero.
        /// </summary>
        private void RunInitializeViewModel()
        {
            this.GeneralPanelVisibility = Visibility.Collapsed;
            LoadingIndicatorVisible = true;

            this.LabelDeLaColeccion = "RLC";

            // With no authorized sender selected, nothing is loaded and the defaults below are not
            // set either.
            if (this.SelectedAutorizado == null)
            {
                this.GeneralPanelVisibility = Visibility.Visible;
                LoadingIndicatorVisible = false;
                return;
            }

            var tipoEnvio = this.SelectedAutorizado.TipoEnvioSiltra.Value;

            // A missing folder shows a message formatted with the path, then restores the UI and
            // returns before any file is read.
            if (!Directory.Exists(RutaSiltraRLC))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Resources.Labels.NoExisteRutaDelAutorizado, this.RutaSiltraRLC));
                this.GeneralPanelVisibility = Visibility.Visible;
                LoadingIndicatorVisible = false;

                return;
            }

            var directory = new DirectoryInfo(RutaSiltraRLC);
            // GetFiles returns only the top-level files, of every extension. GetFicheroRespuesta
            // later keeps only the .XML ones.
            FileInfo[] files = directory.GetFiles(); //ficheros del directorio

            // When the folder is empty, only an information message is shown, and execution still
            // falls through to choosing the default company and period.
            if (files.Count() == 0)
            {
                //no hay ficheros
                DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Resources.Labels.NoFicherosRNTConsolidados, this.RutaSiltraRLC), MessageBoxImage.Information);
            }
            else
            {
                // Clearing first keeps a reload from adding the same files twice.
                ListaFicheros.Clear();



                if (files != null && files.Count() > 0)
                {
                    LoadFicheros(files);
                }

                // Resetting the field and raising the notification makes bound controls re-read
                // TiposEmpresa after the new rows are loaded.
                tiposEmpresa = null;
                NotifyOfPropertyChange(() => TiposEmpresa);
            }

            // Index 0 assumes TiposEmpresa has at least one entry. The period default and the
            // TiposPeriodo notification come after loading because GetFicheroRespuesta may have
            // added month entries.
            this.SelectedEmpresaRNT = TiposEmpresa[0];
            this.SelectedPeriodo = GetTipoPeriodoPorDefecto();

            this.GeneralPanelVisibility = Visibility.Visible;
            LoadingIndicatorVisible = false;

            NotifyOfPropertyChange(() => TiposPeriodo);
        }

        private bool selectAll;
        /// <summary>
        /// The setter pushes the value into IsSelected of every row in ListaFicherosRNTFiltered
        /// only; hidden rows in ListaFicheros keep their state. The getter returns only the stored
        /// flag, so ticking single rows does not change it.
        /// </summary>
        public bool SelectAll
        {
            get { return selectAll; }
            set
            {
                this.selectAll = value;
                this.NotifyOfPropertyChange(() => this.SelectAll);
                if (ListaFicherosRNTFiltered != null)
                {
                    foreach (var f in ListaFicherosRNTFiltered)
                    {
                        f.IsSelected = (value);
                    }
                }
            }
        }

        /// <summary>
        /// Validate shows its own message when nothing is selected, so the loading screen only
        /// appears when there is work to do.
        /// </summary>
        public override void ExportData()
        {
            if (Validate())
            {
                RunWithLoading(() =>
                              {
                                  ExportDataRun();
                              }, SplashScreenLock.Start);
            }

        }

        /// <summary>
        /// Uploads every selected filtered row through LecturaFicheroRLCHelper with the flag true.
        /// The returned texts are joined into one notification instead of one pop-up per file.
        /// </summary>
        private void ExportDataRun()
        {
            string mensaje = string.Empty;

            foreach (var fich in this.ListaFicherosRNTFiltered.Where(x => x.IsSelected))
            {
                var path = System.IO.Path.GetTempPath();
                // A newline goes only between texts: results "A" and "B" become "A", newline, "B",
                // with no leading break.
                if (!string.IsNullOrEmpty(mensaje))
                {
                    mensaje += Environment.NewLine;
                }

                mensaje += new LecturaFicheroRLCHelper().UpDocumentoLaboralRLCAsesorDesk(fich.RutaFicheroRespuesta, true);
            }

            // When every upload returns an empty text, no notification is shown.
            if (!string.IsNullOrEmpty(mensaje))
            {
                DisplayMessagesHelper.ShowNotificationCustom("AsesorDESK", mensaje);
            }
        }



        #region Validations

        /// <summary>
        /// Counts selected rows in the filtered list. A null list or zero selected rows gives an
        /// exclamation box and false.
        /// </summary>
        public override bool Validate()
        {

            if (ListaFicherosRNTFiltered == null || ListaFicherosRNTFiltered.Where(x => x.IsSelected).Count() == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, Resources.Labels.SeleccioneAlMenosUnFichero, MessageBoxImage.Exclamation);
                return false;
            }
            return true;
        }
        #endregion Validations

        /// <summary>
        /// The rows to send come from ListaFicheros, while Validate checks
        /// ListaFicherosRNTFiltered. So sending goes ahead only when at least one selected row is
        /// visible in the filter, and then every selected row in the full list is processed.
        /// </summary>
        public void ClickEnviar()
        {
            List<FicheroRespuestaSiltraListDto> selectedFicheros = null;
            if (ListaFicheros != null)
            {
                selectedFicheros = ListaFicheros.Where(f => f.IsSelected).ToList();
            }

            if (selectedFicheros != null && selectedFicheros.Count > 0)
            {
                if (Validate() && DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Ralrolio.Evolution.Presentation.Resources.Labels.ConfrmacionEnvioEmail))
                {
                    foreach (var fich in selectedFicheros)
                    {
                        // Each file is matched to a company by CodigoEmpresa over GetAllEmpresas.
                        // A row whose code is null or unknown shows an error and is skipped, and
                        // the loop moves on to the next file.
                        var selectedEmpresafichero = this.EmpresaLaboralService.GetAllEmpresas().Where(e => e.Codigo == fich.CodigoEmpresa).FirstOrDefault();
                        if (selectedEmpresafichero == null)
                        {
                            DisplayMessagesHelper.ShowMessageBoxError(Resources.Labels.Error, fich.FicheroRespuesta + " - " + fich.RazonSocialEmpresa + " " + Resources.Labels.BusquedaEmpresaError);
                            continue;
                        }
                        // Preferences are looked up per company and per current user's mail.
                        // Without them there is no report folder or mail configuration, so the
                        // file is skipped.
                        var preferencias = this.PreferenciaService.GetPreferenciasDeEmpresa(selectedEmpresafichero.Id, Ralrolio.Evolution.Application.Authorization.RalrolioUserProvider.GetCurrentUser().Mail);
                        if (preferencias == null)
                        {
                            DisplayMessagesHelper.ShowMessageBoxError(Resources.Labels.Error, selectedEmpresafichero.Codigo + " - " + selectedEmpresafichero.NombreEmpresa + " " + Resources.Labels.ErrorRutaInformes);
                            continue;
                        }

                        IList<string> attachedFilesList = new List<string>();

                        // GetRuta throws DirectoryNotFoundException when no usable report folder
                        // exists. Nothing here catches it, so the whole loop stops at that point.
                        var rutaDestino = GetRuta();
                        var reporte = new LecturaFicheroRLCHelper().CreateReport(fich.RutaFicheroRespuesta, base.CultureCode);
                        // The PDF is named from the company code, e.g. code 12 gives
                        // FicheroRLC12.pdf in the report folder.
                        var nombre = "FicheroRLC" + fich.CodigoEmpresa;
                        var rutaCopiaPdf = System.IO.Path.Combine(rutaDestino, nombre + ".pdf");
                        reporte.ExportPDF(rutaCopiaPdf); 

                        attachedFilesList.Add(rutaCopiaPdf);
                        attachedFilesList.Add(fich.RutaFicheroRespuesta);

                        // The zip goes into the company's own RutaInformes and holds the PDF and
                        // the original XML; e.g. company ACME with code 12 gives ACME_12.zip in
                        // that folder.
                        string rutaDestinoZip = preferencias.RutaInformes + "\\" + selectedEmpresafichero.NombreEmpresa + "_" + selectedEmpresafichero.Codigo + ".zip";
                        FileHelper.Compress(rutaDestinoZip, attachedFilesList);


                        // Each file is mailed under its own loading screen, one after another
                        // inside the loop.
                        this.RunWithLoading(() =>
                        {
                            return RunClickEnviar(rutaDestinoZip, selectedEmpresafichero, preferencias);
                        }, SplashScreenLock.Start);
                    }
                }
            }
            else
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Resources.Labels.DebeSeleccionarFichero);
            }

        }

        /// <summary>
        /// Sends only when the zip exists, and routes by SelectedTipoEnvioMail: the company email
        /// for PorCodigoCuentaCotizacion, the main work centre email for PorCodigoCentroTrabajo.
        /// Any other mode, or a missing zip, returns an empty text.
        /// </summary>
        public string RunClickEnviar(string ruta, EmpresaListDto selectedEmpresafichero, PreferenciaDto preferencias)
        {
            string mensaje = string.Empty;

            if (System.IO.File.Exists(ruta))
            {
                if (SelectedTipoEnvioMail == TipoEnvioMailEnum.PorCodigoCuentaCotizacion)
                {
                    if (string.IsNullOrEmpty(selectedEmpresafichero.Email))
                    {
                        mensaje += Resources.Labels.Error + ": " + selectedEmpresafichero.Codigo + " - " + selectedEmpresafichero.NombreEmpresa + " " + Resources.Labels.EmailNoConfigurado;
                    }
                    else
                    {
                        // A SendMail failure is shown to the user and swallowed, so the "sent"
                        // line is not added and the caller continues.
                        try
                        {
                            var subject = GetSubjectEmail(selectedEmpresafichero.NifCif);
                            var body = GetBodyEmail(selectedEmpresafichero.NifCif, selectedEmpresafichero.NombreEmpresa);
                            this.SendMail(preferencias.RutaGmailOAuth, preferencias.SendEmailByGmail, preferencias.SendEmailByOutlook, selectedEmpresafichero.Email, preferencias.From, preferencias.Cc, preferencias.Bcc, subject, body, preferencias.SmptClient, preferencias.Puerto,
                                                          preferencias.UserEmail, preferencias.PasswordEmail, preferencias.SSL, preferencias.DeliveryConfirmation, preferencias.ReadConfirmation, ruta);

                            mensaje += selectedEmpresafichero.Codigo + " - " +
                                       selectedEmpresafichero.NombreEmpresa + " " + Resources.Labels.Email +
                                       " " + Resources.Labels.Enviado + System.Environment.NewLine;

                        }
                        catch (Exception ex)
                        {
                            DisplayMessagesHelper.ShowMessageBoxError(ex);
                        }
                    }
                }
                else if (SelectedTipoEnvioMail == TipoEnvioMailEnum.PorCodigoCentroTrabajo)
                {
                    // The main centre is the first centre with IsMainCentro set. If there is none,
                    // or it has no email, an error line is added. The ?. keeps the text valid when
                    // the centre is null, leaving the code blank.
                    CentroListDto selectedCentro = this.EmpresaLaboralService.GetCentros(selectedEmpresafichero.Id).Where(c => c.IsMainCentro).FirstOrDefault();
                    if (selectedCentro == null || string.IsNullOrEmpty(selectedCentro.Email))
                    {
                        mensaje += Resources.Labels.Error + ": " + selectedEmpresafichero.Codigo + " - " + selectedEmpresafichero.NombreEmpresa + " - " + selectedCentro?.Codigo + " " + Resources.Labels.EmailNoConfigurado;
                    }
                    else
                    {
                        try
                        {
                            // Unlike the company route, the subject carries the centre name and
                            // the body carries the centre code.
                            var subject = GetSubjectEmail(selectedEmpresafichero.NifCif, selectedCentro.Nombre);
                            var body = GetBodyEmail(selectedEmpresafichero.NifCif, selectedEmpresafichero.NombreEmpresa, selectedCentro.Codigo);
                            this.SendMail(preferencias.RutaGmailOAuth, preferencias.SendEmailByGmail, preferencias.SendEmailByOutlook, selectedCentro.Email, preferencias.From, preferencias.Cc, preferencias.Bcc,  subject, body, preferencias.SmptClient, preferencias.Puerto,
                                                          preferencias.UserEmail, preferencias.PasswordEmail, preferencias.SSL, preferencias.DeliveryConfirmation, preferencias.ReadConfirmation,ruta);

                            mensaje += selectedEmpresafichero.Codigo + " - " +
                                       selectedEmpresafichero.NombreEmpresa + " - " + selectedCentro.Codigo + " " + Resources.Labels.Email + " " + Resources.Labels.Enviado + System.Environment.NewLine;

                        }
                        catch (Exception ex)
                        {
                            DisplayMessagesHelper.ShowMessageBoxError(ex);
                        }
                    }

                }
            }
            return mensaje;
        }
        private TipoEnvioMailEnum selectedTipoEnvioMail;
        /// <summary>
        /// The notification is raised only on a real change, so setting the same mode again does
        /// not refresh bindings.
        /// </summary>
        public TipoEnvioMailEnum SelectedTipoEnvioMail
        {
            get { return this.selectedTipoEnvioMail; }
            set
            {
                if (value != this.selectedTipoEnvioMail)
                {
                    this.selectedTipoEnvioMail = value;

                    this.NotifyOfPropertyChange("SelectedTipoEnvioMail");
                }
            }
        }
        /// <summary>
        /// A fresh dictionary is built on every read from the translated enum values.
        /// PorCodigoConvenio is removed because RunClickEnviar only handles the two other routes.
        /// </summary>
        public virtual Dictionary<TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get
            {
                var tipos = EnumExtensions.GetTranslatedValues<TipoEnvioMailEnum>(false);
                tipos.Remove(TipoEnvioMailEnum.PorCodigoConvenio);
                return tipos;
            }
        }

        #region  Get Data Methods
        /// <summary>
        /// When the current user has a selected company, only that company's preferences count,
        /// with no fallback to the common ones. The folder must be set and must exist, otherwise
        /// DirectoryNotFoundException is thrown. With no selected company, the common preferences
        /// follow the same rule.
        /// </summary>
        public override string GetRuta()
        {
            var selectedEmpresa = ((IRalrolioAuthenticationProvider)this.RalrolioAuthenticationProvider).GetCurrentUser().SelectedEmpresa;
            PreferenciaDto preferencias;

            if (selectedEmpresa != null)
            {
                //ruta de la empresa seleccionada
                preferencias = this.PreferenciaService.GetPreferenciasDeEmpresa(selectedEmpresa.Id);

                if (preferencias != null && !String.IsNullOrEmpty(preferencias.RutaInformes) && Directory.Exists(preferencias.RutaInformes))
                {
                    return preferencias.RutaInformes;
                }

                throw new DirectoryNotFoundException(Resources.Labels.ErrorRutaInformes);
            }
            //ruta comun
            preferencias = this.PreferenciaService.GetPreferenciasComun();
            if (preferencias != null && !String.IsNullOrEmpty(preferencias.RutaInformes) && Directory.Exists(preferencias.RutaInformes))
            {
                return preferencias.RutaInformes;
            }

            throw new DirectoryNotFoundException(Resources.Labels.ErrorRutaInformes);
        }

        /// <summary>
        /// Returns null for files that are not .XML (compared case-insensitively through ToUpper),
        /// for invalid content, and for any exception while parsing. The catch drops such a file
        /// silently instead of stopping the whole load.
        /// </summary>
        protected override FicheroRespuestaSiltraListDto GetFicheroRespuesta(FileInfo file, Dictionary<string, string> ccc_CodigoEmpresa = null)
        {

            FicheroRespuestaSiltraListDto ficheroRespuestaSiltra = null;

            try
            {

                if (file.Extension.ToUpper().Equals(".XML"))
                {
                    var contenido = GetContenidoFichero(file.FullName);

                    if (FicheroEsValido(contenido))
                    {
                        string ccc = LecturaDocumentosSiltraViewModel.GetLabel(contenido, "Ccc");
                        // The CCC is Provincia followed by Numero from inside the Ccc element;
                        // e.g. Provincia 28 and Numero 1234567 give 281234567.
                        ccc = LecturaDocumentosSiltraViewModel.GetLabel(ccc, "Provincia") + LecturaDocumentosSiltraViewModel.GetLabel(ccc, "Numero");

                        var periodoDesde = LecturaDocumentosSiltraViewModel.GetLabel(contenido, "PeriodoDesde");
                        DateTime fechaDesde = DateTime.MinValue;
                        if (!String.IsNullOrEmpty(periodoDesde))
                        {
                            // Builds "MM/YYYY" and then reads the month from characters 0 to 2 and
                            // the year from 3 to 7. A two-digit Mes such as 03 gives the first day
                            // of March of that year. A one-digit Mes shifts the substrings and the
                            // parse fails, which drops the file through the catch.
                            periodoDesde = LecturaDocumentosSiltraViewModel.GetLabel(periodoDesde, "Mes") + "/" + LecturaDocumentosSiltraViewModel.GetLabel(periodoDesde, "Anho");
                            fechaDesde = new DateTime(Int32.Parse(periodoDesde.Substring(3, 4)), Int32.Parse(periodoDesde.Substring(0, 2)), 1);
                        }
                        var periodoHasta = LecturaDocumentosSiltraViewModel.GetLabel(contenido, "PeriodoHasta");
                        // A missing PeriodoHasta leaves MaxValue, and a missing PeriodoDesde
                        // leaves MinValue. Either sentinel stops the month loop further down.
                        DateTime fechaHasta = DateTime.MaxValue;
                        if (!String.IsNullOrEmpty(periodoHasta))
                        {
                            periodoHasta = LecturaDocumentosSiltraViewModel.GetLabel(periodoHasta, "Mes") + "/" + LecturaDocumentosSiltraViewModel.GetLabel(periodoHasta, "Anho");
                            fechaHasta = new DateTime(Int32.Parse(periodoHasta.Substring(3, 4)), Int32.Parse(periodoHasta.Substring(0, 2)), 1);
                        }
                        // Equal periods stay a single "MM/YYYY" text. Different ones become
                        // "desde-hasta", e.g. 01/YYYY-03/YYYY. If only one of them is present, the
                        // text ends or starts with the dash.
                        if (periodoDesde.CompareTo(periodoHasta) != 0)
                        {
                            if (!String.IsNullOrEmpty(periodoDesde) || !String.IsNullOrEmpty(periodoHasta))
                            {
                                periodoDesde = periodoDesde + "-" + periodoHasta;
                            }
                        }

                        var razonSocialEmpresa = LimpiarContenidoDeBlancosDobles(LecturaDocumentosSiltraViewModel.GetLabel(contenido, "RazonSocial"));
                        var numTrab = LecturaDocumentosSiltraViewModel.GetLabel(contenido, "NumeroTrabajadores");
                        int numeroTrabajadores = 0;
                        // A missing or non-numeric worker count becomes 0 rather than dropping the
                        // file.
                        if (!Int32.TryParse(numTrab, out numeroTrabajadores))
                        {
                            numeroTrabajadores = 0;
                        }

                        var fechaCTxt = LecturaDocumentosSiltraViewModel.GetLabel(contenido, "FechaCI");
                        // Unlike the periods, FechaCI is required. A missing or non-numeric part
                        // throws, and the file is dropped through the catch.
                        DateTime fechaCI = new DateTime(Int32.Parse(LecturaDocumentosSiltraViewModel.GetLabel(fechaCTxt, "Anho")), Int32.Parse(LecturaDocumentosSiltraViewModel.GetLabel(fechaCTxt, "Mes")), Int32.Parse(LecturaDocumentosSiltraViewModel.GetLabel(fechaCTxt, "Dia")));

                        var importeCuotaALiquidar = LecturaDocumentosSiltraViewModel.GetLabel(contenido, "CuotaALiquidar");


                        // The company is found by CCC and may be null, in which case CodigoEmpresa
                        // stays null and ClickEnviar later skips the row.
                        var empresa = this.FicheroBasesService.ObtenerEmpresaPorCcc(ccc);
                        ficheroRespuestaSiltra = new FicheroRespuestaSiltraListDto
                        {
                            RutaFicheroRespuesta = file.FullName,
                            FicheroRespuesta = file.Name,
                            RazonSocialEmpresa = razonSocialEmpresa,
                            CCC = ccc,
                            Periodo = periodoDesde,
                            PeriodoDesde = fechaDesde,
                            PeriodoHasta = fechaHasta,
                            NumeroTrabajadores = numeroTrabajadores,
                            FechaControlLiquidacion = fechaCI,
                            Tipo = LecturaDocumentosSiltraViewModel.GetLabel(contenido, "Tipo"),
                            Autorizado = this.GetAutorizado(contenido),
                            ModalidadPago = LecturaDocumentosSiltraViewModel.GetLabel(contenido, "ModalidadPago"),
                            Lineas = GetLineasDeFichero(contenido, this.LabelDeLaColeccion),
                            CodigoEmpresa = empresa?.Empresa?.Codigo,
                            CuotaALiquidar = importeCuotaALiquidar
                        };
                        
                        if (empresa != null)
                        {
                            // A row is selectable only when the company is active in the advisor
                            // portal, has an AsesorDesk parametrization and has UpSegurosSociales
                            // set. Without a company, IsSelectable keeps the DTO's default.
                            ficheroRespuestaSiltra.IsSelectable = AsesorDeskService.IsActivaEmpresaPortalAsesor(empresa.Empresa.NifCif) && empresa.Empresa.ParametrizacionAsesorDesk != null && empresa.Empresa.ParametrizacionAsesorDesk.UpSegurosSociales;
                        }

                        // The "LIQUIDO DE TOTALES" line gives the file total. GetImporteCalculado
                        // fills ImporteCalculado on the same row, and a missing calculated amount
                        // counts as 0.
                        var totales = ficheroRespuestaSiltra.Lineas.Where(l => l.Descripcion.Equals("LIQUIDO DE TOTALES")).FirstOrDefault();
                        if (totales != null)
                        {
                            var liquidotal = ficheroRespuestaSiltra.Lineas.Where(l => l.Descripcion.Equals("LIQUIDO DE TOTALES")).FirstOrDefault();
                            ficheroRespuestaSiltra.ImporteRLC = liquidotal == null ? 0 : liquidotal.Importe;
                            this.FicheroBasesService.GetImporteCalculado(ficheroRespuestaSiltra);
                            // The mismatch flag needs a difference above 0.03: RLC 100.00 against
                            // calculated 100.03 is not flagged, against 100.04 it is.
                            ficheroRespuestaSiltra.ImporteRLCYCalculadoNoCoinciden = Math.Abs((ficheroRespuestaSiltra.ImporteCalculado.HasValue ? ficheroRespuestaSiltra.ImporteCalculado.Value : 0m) - ficheroRespuestaSiltra.ImporteRLC) > 0.03m;
                        }

                        // Adds one period option per month from desde to hasta inclusive, only
                        // when both dates were read; e.g. January to March adds three. Labels
                        // already present are skipped, and Codigo takes the current count as the
                        // next index.
                        for (DateTime fecha = fechaDesde; fecha <= fechaHasta && fechaDesde > DateTime.MinValue && fechaHasta < DateTime.MaxValue; fecha = fecha.AddMonths(1))
                        {
                            var labelDePeriodo = string.Format(Resources.Labels.RNTDelPeriodo, (fecha.Month < 10 ? "0" : String.Empty) + fecha.Month.ToString(), fecha.Year);
                            if (TiposPeriodo.Where(t => t.Label.Equals(labelDePeriodo)).Count() == 0)
                            {
                                this.tiposPeriodo.Add(new PeriodosEnumDto { Codigo = this.tiposPeriodo.Count, Label = labelDePeriodo, Periodo = fecha });
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
            }

            return ficheroRespuestaSiltra;
        }
        #endregion  Get Data Methods

        /// <summary>
        /// Adds up ImporteLRLC over every LineaRLC inside DatosCuerpoRLC and divides by 100; e.g.
        /// 12345 and 655 give 13000, which is 130.00.
        /// </summary>
        private decimal GetImporteRLCTotal(string xml)
        {
            decimal importeRLC = 0;

            var cuerpo = LecturaDocumentosSiltraViewModel.GetLabel(xml, "DatosCuerpoRLC");
            var linea = LecturaDocumentosSiltraViewModel.GetLabel(cuerpo, "LineaRLC");
            while (linea.Length > 0)
            {
                // Removing each line's text, and then the empty tag pair it leaves, lets the next
                // GetLabel find the following line. The loop ends when GetLabel returns an empty
                // string.
                cuerpo = cuerpo.Replace(linea, string.Empty);
                cuerpo = cuerpo.Replace("<LineaRLC></LineaRLC>", string.Empty);
                var importeLRLC = LecturaDocumentosSiltraViewModel.GetLabel(linea, "ImporteLRLC");

                // decimal.Parse throws on an empty or non-numeric amount, and nothing here catches
                // it.
                importeRLC = importeRLC + decimal.Parse(importeLRLC);

                linea = LecturaDocumentosSiltraViewModel.GetLabel(cuerpo, "LineaRLC");
            }

            return importeRLC / 100;
        }

        /// <summary>
        /// Does nothing without a selected row. The report is built with an empty culture code,
        /// unlike ClickEnviar, which passes base.CultureCode.
        /// </summary>
        public void OpenSelectedFichero()
        {
            if (this.SelectedFichero == null)
            {
                return;
            }

            using (var printTool = new ReportPrintTool(new LecturaFicheroRLCHelper().CreateReport(SelectedFichero.RutaFicheroRespuesta, "")))
            {
                // SaveState false keeps the preview window from storing its layout. The using
                // block disposes the print tool once the modal ribbon preview closes.
                printTool.PreviewForm.SaveState = false;
                printTool.PreviewForm.StartPosition = FormStartPosition.CenterScreen;
                printTool.ShowRibbonPreviewDialog();

            }
        }
    }
}
