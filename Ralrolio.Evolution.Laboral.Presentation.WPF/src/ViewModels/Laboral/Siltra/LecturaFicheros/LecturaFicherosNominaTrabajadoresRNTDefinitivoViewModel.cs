/*
 * Lists the consolidated RNT XML files (Estado "C") found in the selected authorised user's Siltra
 * folder and emails the chosen ones to each company or its main work centre. Loading runs on a
 * background task that hides the panel, clears and refills ListaFicheros, and then resets the
 * company and period filters to their first entries. The overridden GetFicheroRespuesta turns one
 * file into a list row and adds any missing monthly labels to the period list. ClickEnviar handles
 * each selected row in turn: it resolves the company and its preferences, exports a PDF report
 * into the GetRuta folder, zips that PDF with the XML, and passes the zip to RunClickEnviar.
 * RunClickEnviar runs under a loading splash, and SelectedTipoEnvioMail decides the recipient.
 */
using System.IO;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Siltra;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Reports;
using System.Threading.Tasks;
using System;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros
{
    /// <summary>
    /// ViewModel para controlar la lectura de los ficheros generados por Siltra de tipo RNT d DEFINITIVO
    /// </summary>
    [AccessPermissionRestriction("AccesoLecturaFicherosRNTConsolidados")]
    public class LecturaFicherosNominaTrabajadoresRNTDefinitivoViewModel : LecturaDocumentosSiltraViewModel, ILecturaFicherosNominaTrabajadoresRNTDefinitivoViewModel
    {
        #region Variables privadas
        /// <summary>
        /// Mail target chosen by the user. RunClickEnviar only sends for the Empresa and Centro
        /// values; any other value sends nothing.
        /// </summary>
        TipoEnvioMailEnum selectedTipoEnvioMail;
        bool selectAll;
        object thisLock = new object();
        #endregion

        #region Constructor

        /// <summary>
        /// The file service and the authentication provider go to the base class. The preference
        /// and company services are kept for the send step.
        /// </summary>
        public LecturaFicherosNominaTrabajadoresRNTDefinitivoViewModel(
            IFicheroBasesService service,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IPreferenciaService preferenciaService,
            IEmpresaLaboralService empresaLaboralService)
            : base(service, ralrolioAuthenticationProvider)
        {
            PreferenciaService = preferenciaService;
            EmpresaLaboralService = empresaLaboralService;
        }

        #endregion

        #region Propiedades
        public IPreferenciaService PreferenciaService { get; set; }

        IEmpresaLaboralService EmpresaLaboralService { get; set; }

        /// <summary>
        /// Raises the change notification only when the value really changes.
        /// </summary>
        public TipoEnvioMailEnum SelectedTipoEnvioMail
        {
            get { return selectedTipoEnvioMail; }
            set
            {
                if (value != selectedTipoEnvioMail)
                {
                    selectedTipoEnvioMail = value;
                    NotifyOfPropertyChange(() => SelectedTipoEnvioMail);
                }
            }
        }
        /// <summary>
        /// Builds a new dictionary on every read from the translated enum values, then removes ACC
        /// so that option is never offered.
        /// </summary>
        public virtual Dictionary<TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get
            {
                Dictionary<TipoEnvioMailEnum, string> lista = EnumExtensions.GetTranslatedValues<TipoEnvioMailEnum>(false);
                lista.Remove(TipoEnvioMailEnum.ACC);
                return lista;
            }
        }
        /// <summary>
        /// Pushes the value into every row of ListaFicherosRNTFiltered and notifies even when
        /// unchanged. Rows outside that list keep their IsSelected, and ClickEnviar reads
        /// ListaFicheros, so such rows are still sent if they were selected earlier.
        /// </summary>
        public bool SelectAll
        {
            get { return selectAll; }
            set
            {
                selectAll = value;
                NotifyOfPropertyChange(() => SelectAll);
                if (ListaFicherosRNTFiltered != null)
                {
                    foreach (FicheroRespuestaSiltraListDto item in ListaFicherosRNTFiltered)
                        item.IsSelected = value;
                }
            }
        }
        #endregion

        #region metodos sobrescritos

        /// <summary>
        /// Left empty: selecting a row on this screen triggers nothing further.
        /// </summary>
        protected override void SelectedFicheroChanged()
        {
        }

        /// <summary>
        /// Clears the selection, then loads on a worker task, so this returns before the list has
        /// been filled.
        /// </summary>
        protected override void InitializeViewModel()
        {
            SelectedFichero = null;
            Task.Factory.StartNew(() => RunInitializeViewModel());
        }

        private void RunInitializeViewModel()
        {
            // The panel stays hidden and the loading indicator stays on while reading; each exit
            // path below restores both.
            GeneralPanelVisibility = System.Windows.Visibility.Collapsed;
            LoadingIndicatorVisible = true;
            LabelDeLaColeccion = "RNT";

            // With no authorised selected there is no folder to read: the panel is shown again, the
            // loading indicator goes off and this returns early.
            if (SelectedAutorizado == null)
            {
                GeneralPanelVisibility = System.Windows.Visibility.Visible;
                LoadingIndicatorVisible = false;
                return;
            }

            var autorizado = SelectedAutorizado.TipoEnvioSiltra.Value;

            // A missing folder shows an error naming the path and ends the load without touching
            // the list.
            if (!Directory.Exists(RutaSiltraRNT))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Labels.NoExisteRutaDelAutorizado, RutaSiltraRNT));
                GeneralPanelVisibility = System.Windows.Visibility.Visible;
                LoadingIndicatorVisible = false;

                return;
            }

            DirectoryInfo di = new DirectoryInfo(RutaSiltraRNT);
            // Takes every top-level file of any extension; non-XML files are discarded later in
            // GetFicheroRespuesta.
            FileInfo[] files = di.GetFiles();
            // An empty folder only shows an information message. ListaFicheros is not cleared on
            // this path, so earlier rows remain, and the code still falls through to pick the
            // default filters.
            if (files.Count() == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(Labels.NoFicherosRNTConsolidados, RutaSiltraRNT), System.Windows.MessageBoxImage.Information);
            }
            else
            {
                // Cleared before reloading so rows from a previous load or authorised user do not
                // accumulate.
                ListaFicheros.Clear();

                if ((files != null) && (files.Count() > 0))
                {
                    LoadFicheros(files);
                }

                // Clearing the cached field and raising the notification makes bindings read
                // TiposEmpresa again after the new rows are loaded.
                tiposEmpresa = null;
                NotifyOfPropertyChange(() => TiposEmpresa);
            }

            // Defaults both filters to their first entry; indexing [0] requires each list to hold
            // at least one item.
            SelectedEmpresaRNT = TiposEmpresa[0];
            SelectedPeriodo = TiposPeriodo[0];

            GeneralPanelVisibility = System.Windows.Visibility.Visible;
            LoadingIndicatorVisible = false;

            // Raised after the defaults are set, so the bound filtered list reflects the new
            // company and period selection.
            NotifyOfPropertyChange(() => TiposPeriodo);
            NotifyOfPropertyChange(() => ListaFicherosRNTFiltered);
        }

        #endregion

        #region Metodos publicos
        /// <summary>
        /// Needs at least one selected row in ListaFicheros; otherwise it only shows a message.
        /// Sending also requires Validate() to pass and the user to confirm.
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
                if (Validate() && DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Evolution.Presentation.Resources.Labels.ConfrmacionEnvioEmail))
                {
                    foreach (FicheroRespuestaSiltraListDto fich in selectedFicheros)
                    {
                        // Loads all companies for each file and matches on Codigo. With no match,
                        // an error is shown and only this file is skipped.
                        var selectedEmpresafichero = EmpresaLaboralService.GetAllEmpresas().Where(e => e.Codigo == fich.CodigoEmpresa).FirstOrDefault();
                        if (selectedEmpresafichero == null)
                        {
                            DisplayMessagesHelper.ShowMessageBoxError(Labels.Error, fich.FicheroRespuesta + " - " + fich.RazonSocialEmpresa + " " + Labels.BusquedaEmpresaError);
                            continue;
                        }
                        // Preferences are looked up for the company and the current user's mail.
                        // Without them the file is skipped with an error.
                        PreferenciaDto preferencias = PreferenciaService.GetPreferenciasDeEmpresa(selectedEmpresafichero.Id, RalrolioUserProvider.GetCurrentUser().Mail);
                        if (preferencias == null)
                        {
                            DisplayMessagesHelper.ShowMessageBoxError(Labels.Error, selectedEmpresafichero.Codigo + " - " + selectedEmpresafichero.NombreEmpresa + " " + Labels.ErrorRutaInformes);
                            continue;
                        }

                        IList<string> filesToZip = new List<string>();
                        // GetRuta throws DirectoryNotFoundException when no report folder exists.
                        // Nothing here catches it, so the loop stops for the remaining files.
                        string ruta = GetRuta();
                        ReportBase reportFichero = GetReportSelectedFichero(fich);
                        // The name depends only on the company code, e.g. code 12 gives
                        // FicheroRNT_Consolidado12.pdf. Two rows of the same company therefore
                        // write the same PDF path.
                        string fileName = "FicheroRNT_Consolidado" + fich.CodigoEmpresa;
                        string rutaPdf = Path.Combine(ruta, fileName + ".pdf");
                        reportFichero.ExportPDF(rutaPdf);
                        filesToZip.Add(rutaPdf);
                        filesToZip.Add(fich.RutaFicheroRespuesta);

                        // Example: RutaInformes C:\Inf, name A/B SL, code 12 give C:\Inf\A_B
                        // SL_12.zip. The "/" is replaced because it would otherwise act as a path
                        // separator.
                        string rutaDestinoZip = preferencias.RutaInformes + "\\" + selectedEmpresafichero.NombreEmpresa.Replace("/", "_") + "_" + selectedEmpresafichero.Codigo + ".zip";

                        // The zip is written before the send step, which checks that the file
                        // exists.
                        Ralrolio.Core.Application.Helpers.FileHelper.Compress(rutaDestinoZip, filesToZip);

                        RunWithLoading<string>(() => RunClickEnviar(rutaDestinoZip, selectedEmpresafichero, preferencias), DevExpress.Xpf.Core.SplashScreenLock.Full);
                    }
                }
            }
            else
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.DebeSeleccionarFichero);
            }
        }

        /// <summary>
        /// Sends one zip and returns a status text. It returns an empty string when the zip is
        /// missing or the mail type is neither Empresa nor Centro.
        /// </summary>
        public string RunClickEnviar(
            string ruta,
            Evolution.Application.Dto.Empresas.EmpresaListDto selectedEmpresaFichero,
            PreferenciaDto preferencias)
        {
            string message = string.Empty;

            if (File.Exists(ruta))
            {
                if (SelectedTipoEnvioMail == TipoEnvioMailEnum.TipoEnvioMailEnum_Empresa)
                {
                    // A company with no email gets an error line in the returned text and no mail
                    // is sent.
                    if (String.IsNullOrEmpty(selectedEmpresaFichero.Email))
                    {
                        message += Labels.Error + ": " + selectedEmpresaFichero.Codigo + " - " + selectedEmpresaFichero.NombreEmpresa + " " + Labels.EmailNoConfigurado;
                    }
                    else
                    {
                        // A failed send is shown in an error box and adds nothing to the returned
                        // text, so processing carries on.
                        try
                        {
                            // The centre arguments are null because this mail goes to the company
                            // as a whole.
                            string subjectMail = GetSubjectEmail(selectedEmpresaFichero.NifCif, null, null);
                            string bodyMail = GetBodyEmail(selectedEmpresaFichero.NifCif, selectedEmpresaFichero.NombreEmpresa, null, null);
                            SendMail(preferencias.RutaGmailOAuth, preferencias.SendEmailByGmail, preferencias.SendEmailByOutlook, selectedEmpresaFichero.Email, preferencias.From, preferencias.Cc, preferencias.Bcc, subjectMail, bodyMail, preferencias.SmptClient, preferencias.Puerto, preferencias.UserEmail, preferencias.PasswordEmail, preferencias.SSL, preferencias.DeliveryConfirmation, preferencias.ReadConfirmation, ruta);
                            message += selectedEmpresaFichero.Codigo + " - " + selectedEmpresaFichero.NombreEmpresa + " " + Labels.Email + " " + Labels.Enviado + Environment.NewLine;
                        }
                        catch (Exception ex)
                        {
                            DisplayMessagesHelper.ShowMessageBoxError(ex);
                        }
                    }
                }
                else if (SelectedTipoEnvioMail == TipoEnvioMailEnum.TipoEnvioMailEnum_Centro)
                {
                    // Uses the first centre flagged IsMainCentro of the company's labour company.
                    var selectedCentroPorcedimiento = EmpresaLaboralService.GetCentros(selectedEmpresaFichero.EmpresaLaboralId).Where(c => c.IsMainCentro).FirstOrDefault();

                    // With no main centre, the message is the same as for a missing email, without
                    // a centre code.
                    if (selectedCentroPorcedimiento == null)
                    {
                        message += Labels.Error + ": " + selectedEmpresaFichero.Codigo + " - " + selectedEmpresaFichero.NombreEmpresa + " " + Labels.EmailNoConfigurado;
                    }
                    else if (String.IsNullOrEmpty(selectedCentroPorcedimiento.Email))
                    {
                        message += Labels.Error + ": " + selectedEmpresaFichero.Codigo + " - " + selectedEmpresaFichero.NombreEmpresa + " - " + selectedCentroPorcedimiento.Codigo + " " + Labels.EmailNoConfigurado;
                    }
                    else
                    {
                        try
                        {
                            // The subject takes the centre name, while the body takes the centre
                            // code.
                            string subjectMail = GetSubjectEmail(selectedEmpresaFichero.NifCif, selectedCentroPorcedimiento.Nombre, null);
                            string bodyMail = GetBodyEmail(selectedEmpresaFichero.NifCif, selectedEmpresaFichero.NombreEmpresa, selectedCentroPorcedimiento.Codigo, null);
                            SendMail(preferencias.RutaGmailOAuth, preferencias.SendEmailByGmail, preferencias.SendEmailByOutlook, selectedCentroPorcedimiento.Email, preferencias.From, preferencias.Cc, preferencias.Bcc, subjectMail, bodyMail, preferencias.SmptClient, preferencias.Puerto, preferencias.UserEmail, preferencias.PasswordEmail, preferencias.SSL, preferencias.DeliveryConfirmation, preferencias.ReadConfirmation, ruta);
                            message += selectedEmpresaFichero.Codigo + " - " + selectedEmpresaFichero.NombreEmpresa + " - " + selectedCentroPorcedimiento.Codigo + " " + Labels.Email + " " + Labels.Enviado + Environment.NewLine;
                        }
                        catch (Exception ex)
                        {
                            DisplayMessagesHelper.ShowMessageBoxError(ex);
                        }
                    }
                }
            }

            return message;
        }
        #endregion

        #region metodos protegidos

        /// <summary>
        /// The consolidated RNT report of a listed file: the row's header data as parameters and
        /// the worker lines of the file's body as rows.
        /// </summary>
        protected ReportBase GetReportSelectedFichero(FicheroRespuestaSiltraListDto fichero)
        {
            // The factory's reader parses the XML at the row's path, and its body lines become the
            // report rows.
            var rnt = FicheroRntFactory.CreateFicheroRnt();
            rnt.InterpretarXml(fichero.RutaFicheroRespuesta);

            // The report is resolved by its named registration in the Unity container, with the
            // cultureCode constructor argument overridden by the current CultureCode.
            var report = ContainerBootstrapper.Container.Resolve<ReportBase>("LecturaFicherosRNTReport", new ParameterOverride("cultureCode", CultureCode));
            report.DataSource = rnt.Rnt.Liquidacion.DatosCuerpoRNT;
            report.Parameters["CodigoEmpresa"].Value = fichero.CodigoEmpresa;
            report.Parameters["RazonSocial"].Value = fichero.RazonSocialEmpresa;
            report.Parameters["CCC"].Value = fichero.CCC;
            report.Parameters["Periodo"].Value = fichero.Periodo;
            report.Parameters["Tipo"].Value = fichero.Tipo;
            report.Parameters["NumeroTrabajadores"].Value = fichero.NumeroTrabajadores;
            report.Parameters["Autorizado"].Value = fichero.Autorizado;
            return report;
        }

        /// <summary>
        /// With a company selected, its preferences are used with a null user; otherwise the common
        /// preferences are used. In both cases RutaInformes must be non-empty and exist on disk, or
        /// DirectoryNotFoundException is thrown.
        /// </summary>
        public override string GetRuta()
        {
            var empresa = RalrolioAuthenticationProvider.GetCurrentUser().SelectedEmpresa;
            if (empresa != null)
            {
                var preferencias = PreferenciaService.GetPreferenciasDeEmpresa(empresa.Id, null);
                if (preferencias != null && !String.IsNullOrEmpty(preferencias.RutaInformes) && Directory.Exists(preferencias.RutaInformes))
                {
                    return preferencias.RutaInformes;
                }
                else
                {
                    throw new DirectoryNotFoundException(Labels.ErrorRutaInformes);
                }
            }
            else
            {
                var preferenciasComunes = PreferenciaService.GetPreferenciasComun();
                if (preferenciasComunes != null && !String.IsNullOrEmpty(preferenciasComunes.RutaInformes) && Directory.Exists(preferenciasComunes.RutaInformes))
                {
                    return preferenciasComunes.RutaInformes;
                }
                else
                {
                    throw new DirectoryNotFoundException(Labels.ErrorRutaInformes);
                }
            }
        }

        /// <summary>
        /// Returns null for non-XML files, files failing FicheroEsValido, and files whose Estado is
        /// not "C". Any exception is swallowed. If the failure happens after the DTO is built, in
        /// the period loop, the DTO is still returned.
        /// </summary>
        protected override FicheroRespuestaSiltraListDto GetFicheroRespuesta(FileInfo file, Dictionary<string, string> ccc_CodigoEmpresa = null)
        {
            FicheroRespuestaSiltraListDto ficheroRespuesta = null;

            try
            {
                // ToUpper makes the extension check case-insensitive, so .xml and .XML both pass.
                if (file.Extension.ToUpper().Equals(".XML"))
                {
                    var contenidoXML = GetContenidoFichero(file.FullName);
                    // GetLabel is also applied to its own results to reach nested elements, as
                    // with Ccc and then Provincia and Numero below.
                    if (FicheroEsValido(contenidoXML) && GetLabel(contenidoXML, "Estado") == "C")
                    {
                        string ccc = GetLabel(contenidoXML, "Ccc");
                        // The CCC is the province concatenated with the number. It is also the key
                        // used to look up the company code.
                        ccc = GetLabel(ccc, "Provincia") + GetLabel(ccc, "Numero");

                        #region RNT Definitivo

                        var periodo = GetLabel(contenidoXML, "PeriodoDesde");
                        // DateTime.MinValue marks a missing start, and DateTime.MaxValue below
                        // marks a missing end.
                        DateTime periodoDesde = DateTime.MinValue;
                        if (!string.IsNullOrEmpty(periodo))
                        {
                            // The text is built as "MM/YYYY", so Substring(0, 2) is the month and
                            // Substring(3, 4) the year. A one-digit month shifts these slices,
                            // int.Parse then fails, and the file is dropped through the catch.
                            periodo = GetLabel(periodo, "Mes") + "/" + GetLabel(periodo, "Anho");
                            periodoDesde = new DateTime(int.Parse(periodo.Substring(3, 4)), int.Parse(periodo.Substring(0, 2)), 1);
                        }
                        var periodoHasta = GetLabel(contenidoXML, "PeriodoHasta");
                        DateTime periodoHastaDate = DateTime.MaxValue;
                        if (!string.IsNullOrEmpty(periodoHasta))
                        {
                            periodoHasta = GetLabel(periodoHasta, "Mes") + "/" + GetLabel(periodoHasta, "Anho");
                            periodoHastaDate = new DateTime(int.Parse(periodoHasta.Substring(3, 4)), int.Parse(periodoHasta.Substring(0, 2)), 1);
                        }

                        // Equal periods show as one "MM/YYYY". Different ones are joined as
                        // "desde-hasta", and a missing end leaves a trailing "-".
                        if (periodo.CompareTo(periodoHasta) != 0)
                        {
                            if (!string.IsNullOrEmpty(periodo) || !string.IsNullOrEmpty(periodoHasta))
                            {
                                periodo = periodo + "-" + periodoHasta;
                            }
                        }

                        string nombreEmpresa = GetLabel(contenidoXML, "RazonSocial");
                        nombreEmpresa = LimpiarContenidoDeBlancosDobles(nombreEmpresa);

                        var numeroTrab = GetLabel(contenidoXML, "NumeroTrabajadores");
                        int numeroTrabajadores = 0;
                        // A missing or non-numeric worker count becomes 0 instead of failing the
                        // file.
                        if (!int.TryParse(numeroTrab, out numeroTrabajadores)) numeroTrabajadores = 0;

                        var fechaCI = GetLabel(contenidoXML, "FechaCI");
                        // FechaCI has no fallback: a missing or invalid day, month or year throws,
                        // and the file is left out.
                        DateTime fechaCargaInterna = new DateTime(int.Parse(GetLabel(fechaCI, "Anho")), int.Parse(GetLabel(fechaCI, "Mes")), int.Parse(GetLabel(fechaCI, "Dia")));

                        ficheroRespuesta = new FicheroRespuestaSiltraListDto()
                        {
                            RutaFicheroRespuesta = file.FullName,
                            FicheroRespuesta = file.Name,
                            RazonSocialEmpresa = nombreEmpresa,
                            CCC = ccc,
                            Periodo = periodo,
                            PeriodoDesde = periodoDesde,
                            PeriodoHasta = periodoHastaDate,
                            NumeroTrabajadores = numeroTrabajadores,
                            FechaControlLiquidacion = fechaCargaInterna,
                            Tipo = GetLabel(contenidoXML, "Tipo"),
                            Autorizado = GetAutorizado(contenidoXML),
                            CodigoEmpresa = FicheroBasesService.GetCodigoEmpresaPorCcc(ccc),
                        };

                        #endregion RNT Definitivo

                        // Runs only when both period ends were present, stepping one month at a
                        // time. For a range of three months, e.g. months 01 to 03, it checks three
                        // labels and adds any not already listed.
                        for (DateTime d = periodoDesde; d <= periodoHastaDate && (periodoDesde > DateTime.MinValue && periodoHastaDate < DateTime.MaxValue); d = d.AddMonths(1))
                        {
                            string labelDePeriodo = string.Format(Labels.RNTDelPeriodo, ((d.Month < 10 ? "0" : string.Empty) + d.Month), d.Year);
                            if (TiposPeriodo.Where(t => t.Label.Equals(labelDePeriodo)).Count() == 0)
                            {
                                // Codigo takes the current count, so new entries get consecutive
                                // codes after the existing ones.
                                tiposPeriodo.Add(new PeriodosEnumDto { Codigo = tiposPeriodo.Count, Label = labelDePeriodo, Periodo = d });
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            // Null here means the file produced no row.
            return ficheroRespuesta;
        }

        #endregion
    }
}
