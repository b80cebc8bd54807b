/*
 * Lists the SILTRA response documents found in the selected sender's folders and filters them by
 * company and period. OnInitialize loads the senders and selects the first one. Each change of
 * sender calls InitializeViewModel, where a derived screen can read the folders given by
 * RutaSiltraRNT and RutaSiltraRLC and pass their files to LoadFicheros. LoadFicheros hands each
 * file to GetFicheroRespuesta and keeps the non-null results in ListaFicheros, which feeds both
 * the company list and the filtered view. The text helpers find values by matching plain opening
 * and closing tags and do not parse the XML.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Siltra.LecturaFicheros
{
    /// <summary>
    /// Lists the documents SILTRA leaves in the authorised sender's RNT and RLC folders, with the
    /// company and period filters. Each screen reads its kind of document in GetFicheroRespuesta.
    /// </summary>
    public abstract class LecturaDocumentosSiltraViewModel : ToolbarEmptyViewModel
    {
        /// <summary>
        /// Protected, so derived screens can reset it. TiposEmpresa builds the list on its first
        /// read and keeps it for as long as the field is non-null.
        /// </summary>
        protected IList<EmpresasEnumDto> tiposEmpresa;
        /// <summary>
        /// Always starts with the "all periods" entry of code 0. Derived screens may add real
        /// periods after it, and GetTipoPeriodoPorDefecto relies on that entry staying first.
        /// </summary>
        protected List<PeriodosEnumDto> tiposPeriodo;
        protected FicheroRespuestaSiltraListDto selectedFichero;
        private AutorizadoSistemaRedDto selectedAutorizado;
        private EmpresasEnumDto selectedEmpresaRNT;
        private PeriodosEnumDto selectedPeriodo;
        private bool loadingIndicatorVisible;
        private Visibility generalPanelVisibility;

        /// <summary>
        /// The service supplies the senders and the CCC-to-company mapping. ListaFicheros is
        /// created once here and its setter is private, so it is never replaced and bindings to it
        /// stay attached.
        /// </summary>
        protected LecturaDocumentosSiltraViewModel(IFicheroBasesService service, IRalrolioAuthenticationProvider ralrolioAuthenticationProvider)
        {
            FicheroBasesService = service;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            ListaFicheros = new ObservableCollection<FicheroRespuestaSiltraListDto>();
            tiposPeriodo = new List<PeriodosEnumDto>
            {
                new PeriodosEnumDto { Codigo = 0, Label = ResourceProviderFactory.TranslateLabel(PeriodosEnum.TodosLosPeriodos.ToString()) }
            };
        }

        protected IFicheroBasesService FicheroBasesService { get; set; }

        protected IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        /// <summary>
        /// "RNT" or "RLC": the element that holds the lines of the document.
        /// </summary>
        public string LabelDeLaColeccion { get; set; }

        public IList<AutorizadoSistemaRedDto> Autorizados { get; private set; }

        /// <summary>
        /// Choosing another sender reads its folder again.
        /// </summary>
        public AutorizadoSistemaRedDto SelectedAutorizado
        {
            get { return selectedAutorizado; }
            set
            {
                // Selecting the same sender again returns early, so the folder is not read a
                // second time.
                if (selectedAutorizado == value) return;
                selectedAutorizado = value;
                NotifyOfPropertyChange(() => SelectedAutorizado);
                // Runs after the notification, when the new sender is already set. It is empty
                // here; derived screens put the folder reading in it.
                InitializeViewModel();
            }
        }

        /// <summary>
        /// Both paths are rebuilt on every read from the current sender, so they follow
        /// SelectedAutorizado.
        /// </summary>
        public string RutaSiltraRNT
        {
            get { return GetRutaSiltra("RNT"); }
        }

        public string RutaSiltraRLC
        {
            get { return GetRutaSiltra("RLC"); }
        }

        public bool LoadingIndicatorVisible
        {
            get { return loadingIndicatorVisible; }
            set
            {
                loadingIndicatorVisible = value;
                NotifyOfPropertyChange(() => LoadingIndicatorVisible);
            }
        }

        public Visibility GeneralPanelVisibility
        {
            get { return generalPanelVisibility; }
            set
            {
                generalPanelVisibility = value;
                NotifyOfPropertyChange(() => GeneralPanelVisibility);
            }
        }

        public ObservableCollection<FicheroRespuestaSiltraListDto> ListaFicheros { get; private set; }

        /// <summary>
        /// The files of the chosen company and period.
        /// </summary>
        public ObservableCollection<FicheroRespuestaSiltraListDto> ListaFicherosRNTFiltered
        {
            get
            {
                // Code 0 is the "all" entry of both lists, so it turns the filter off, just as
                // null does. Otherwise the company is compared by its label, which GetLabelEmpresa
                // builds in the same way as for TiposEmpresa.
                var empresa = SelectedEmpresaRNT != null && SelectedEmpresaRNT.Codigo != 0 ? SelectedEmpresaRNT.Label : null;
                var periodo = SelectedPeriodo != null && SelectedPeriodo.Codigo != 0 ? (DateTime?)SelectedPeriodo.Periodo : null;
                // A new collection is built on every read, which is why the setters of both
                // filters notify this property. The period test is inclusive: a file covering 1 to
                // 31 March is kept for a period of 31 March but not for 1 April.
                return new ObservableCollection<FicheroRespuestaSiltraListDto>(ListaFicheros.Where(f =>
                    (empresa == null || GetLabelEmpresa(f) == empresa)
                    && (periodo == null || (f.PeriodoDesde <= periodo.Value && f.PeriodoHasta >= periodo.Value))));
            }
        }

        /// <summary>
        /// All companies first, then one entry per company of the files read.
        /// </summary>
        public IList<EmpresasEnumDto> TiposEmpresa
        {
            get
            {
                if (tiposEmpresa == null)
                {
                    // Entry 0 is "all companies". Each label then takes the count before it is
                    // added as its code, so the companies get codes 1, 2, 3 in alphabetical order.
                    tiposEmpresa = new List<EmpresasEnumDto> { new EmpresasEnumDto { Codigo = 0, Label = ResourceProviderFactory.TranslateLabel("TodasLasEmpresas") } };
                    // Built from ListaFicheros as it stands at the first read. Files added later
                    // do not appear until tiposEmpresa is set back to null.
                    foreach (var label in ListaFicheros.Select(GetLabelEmpresa).Distinct().OrderBy(l => l))
                        tiposEmpresa.Add(new EmpresasEnumDto { Codigo = tiposEmpresa.Count, Label = label });
                }
                return tiposEmpresa;
            }
        }

        public IList<PeriodosEnumDto> TiposPeriodo
        {
            get { return tiposPeriodo; }
        }

        public EmpresasEnumDto SelectedEmpresaRNT
        {
            get { return selectedEmpresaRNT; }
            set
            {
                // Each filter change also notifies ListaFicherosRNTFiltered, whose getter
                // recomputes the list.
                selectedEmpresaRNT = value;
                NotifyOfPropertyChange(() => SelectedEmpresaRNT);
                NotifyOfPropertyChange(() => ListaFicherosRNTFiltered);
            }
        }

        public PeriodosEnumDto SelectedPeriodo
        {
            get { return selectedPeriodo; }
            set
            {
                selectedPeriodo = value;
                NotifyOfPropertyChange(() => SelectedPeriodo);
                NotifyOfPropertyChange(() => ListaFicherosRNTFiltered);
            }
        }

        public FicheroRespuestaSiltraListDto SelectedFichero
        {
            get { return selectedFichero; }
            set
            {
                selectedFichero = value;
                // The derived screen's reaction runs before the notification and only when a file
                // is selected; clearing the selection just notifies.
                if (selectedFichero != null)
                    SelectedFicheroChanged();
                NotifyOfPropertyChange(() => SelectedFichero);
            }
        }

        /// <summary>
        /// Called from the SelectedFichero setter, after selectedFichero already holds the new
        /// file.
        /// </summary>
        protected abstract void SelectedFicheroChanged();

        /// <summary>
        /// Returns null for files that are not documents of the screen, and LoadFicheros skips
        /// those. The dictionary comes from GetCCC_CodigoEmpresaByAutorizado.
        /// </summary>
        protected abstract FicheroRespuestaSiltraListDto GetFicheroRespuesta(FileInfo file, Dictionary<string, string> ccc_CodigoEmpresa = null);

        /// <summary>
        /// Reads the senders and lists the folder of the first one.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            Autorizados = FicheroBasesService.GetAutorizadosSistemaRed();
            NotifyOfPropertyChange(() => Autorizados);
            // Goes through the setter, so the first sender's folder is read. With no senders the
            // value stays null, which equals the initial value, so InitializeViewModel does not
            // run.
            SelectedAutorizado = Autorizados != null ? Autorizados.FirstOrDefault() : null;
        }

        protected virtual void InitializeViewModel()
        {
        }

        /// <summary>
        /// The folder where the screen leaves its copies: the report folder of the user's
        /// preferences.
        /// </summary>
        public virtual string GetRuta()
        {
            // Returns the system temporary folder; derived screens can override it.
            return Path.GetTempPath();
        }

        protected PeriodosEnumDto GetTipoPeriodoPorDefecto()
        {
            // Index 0 is the "all periods" entry added in the constructor.
            return TiposPeriodo[0];
        }

        /// <summary>
        /// Adds to ListaFicheros each file that reads as a document of the screen.
        /// </summary>
        protected void LoadFicheros(FileInfo[] files)
        {
            // Needs a selected sender. The mapping is read once per call and shared by every file.
            // Files are appended to ListaFicheros, which is not cleared here.
            var cccCodigoEmpresa = FicheroBasesService.GetCCC_CodigoEmpresaByAutorizado(SelectedAutorizado.Id);
            foreach (var file in files)
            {
                var fichero = GetFicheroRespuesta(file, cccCodigoEmpresa);
                if (fichero != null)
                    ListaFicheros.Add(fichero);
            }
        }

        protected string GetContenidoFichero(string path)
        {
            // Documents are read as ISO-8859-1 (Latin-1), so each byte decodes to one character,
            // accented letters included.
            return File.ReadAllText(path, Encoding.GetEncoding("ISO-8859-1"));
        }

        /// <summary>
        /// A document of SILTRA names its contribution account.
        /// </summary>
        protected bool FicheroEsValido(string contenido)
        {
            // A document counts as valid only when it has a non-empty Ccc element. Empty content,
            // or content without that element, is rejected.
            return !string.IsNullOrEmpty(GetLabel(contenido, "Ccc"));
        }

        /// <summary>
        /// The text inside the first element of that name; empty when there is none.
        /// </summary>
        public static string GetLabel(string xml, string label)
        {
            // Matches only the exact opening tag, without attributes, and the first closing tag
            // after it. For "<Ccc>123</Ccc>" and "Ccc", the tag starts at 0, the text at 0 + 3 + 2
            // = 5 and the closing tag at 8, so the result is "123".
            if (string.IsNullOrEmpty(xml)) return string.Empty;
            var inicio = xml.IndexOf("<" + label + ">", StringComparison.Ordinal);
            if (inicio < 0) return string.Empty;
            inicio += label.Length + 2;
            var fin = xml.IndexOf("</" + label + ">", inicio, StringComparison.Ordinal);
            return fin < 0 ? string.Empty : xml.Substring(inicio, fin - inicio);
        }

        protected string LimpiarContenidoDeBlancosDobles(string contenido)
        {
            if (contenido == null) return null;
            // Repeats until no double space is left, because one Replace pass can leave pairs
            // behind. "a    b " becomes "a  b ", then "a b ", and Trim gives "a b". Null stays
            // null.
            while (contenido.Contains("  "))
                contenido = contenido.Replace("  ", " ");
            return contenido.Trim();
        }

        protected string GetAutorizado(string contenido)
        {
            return GetLabel(contenido, "Autorizado");
        }

        /// <summary>
        /// The lines of the document's body: each element holds a description and an amount in
        /// cents.
        /// </summary>
        protected ObservableCollection<InfoLineaDCLDto> GetLineasDeFichero(string contenido, string labelDeLaColeccion)
        {
            // With labelDeLaColeccion "RNT", the body is DatosCuerpoRNT, each line is LineaRNT,
            // and its fields are ImporteLRNT and DescripcionLRNT.
            var lineas = new ObservableCollection<InfoLineaDCLDto>();
            var cuerpo = GetLabel(contenido, "DatosCuerpo" + labelDeLaColeccion);
            var linea = GetLabel(cuerpo, "Linea" + labelDeLaColeccion);
            // Each pass reads the first line left in the body and then removes it. The loop stops
            // when no line remains or when the first remaining line element is empty. Replace
            // removes every identical copy of the line, so identical lines give a single entry.
            while (linea.Length > 0)
            {
                cuerpo = cuerpo.Replace("<Linea" + labelDeLaColeccion + ">" + linea + "</Linea" + labelDeLaColeccion + ">", string.Empty);
                decimal importe;
                // A missing or unparsable amount leaves importe at 0, and the parse uses the
                // current culture. The amount is in cents: "12345" gives 123.45.
                decimal.TryParse(GetLabel(linea, "Importe" + "L" + labelDeLaColeccion), out importe);
                lineas.Add(new InfoLineaDCLDto(LimpiarContenidoDeBlancosDobles(GetLabel(linea, "Descripcion" + "L" + labelDeLaColeccion))) { Importe = importe / 100 });
                linea = GetLabel(cuerpo, "Linea" + labelDeLaColeccion);
            }
            return lineas;
        }

        /// <summary>
        /// Sends the file at ruta attached, with the mail settings of the preferences.
        /// </summary>
        protected void SendMail(string rutaGmailOAuth, bool sendEmailByGmail, bool sendEmailByOutlook, string email, string from, string cc, string bcc,
            string subject, string body, string smtpClient, int puerto, string userEmail, string passwordEmail, bool ssl,
            bool deliveryConfirmation, bool readConfirmation, string ruta)
        {
            // The file is read fully into memory and attached under its own file name. The stream
            // is disposed once MailHelper.Send returns.
            using (var stream = new MemoryStream(File.ReadAllBytes(ruta)))
            {
                var attachments = new Dictionary<string, MemoryStream> { { Path.GetFileName(ruta), stream } };
                // The message is sent through the SMTP client built from the server, port,
                // credentials and SSL flag.
                MailHelper.Send(MailHelper.GetSmtpClient(smtpClient, puerto, userEmail, passwordEmail, ssl), email, from, cc, bcc, subject, body, attachments);
            }
        }

        private static string GetLabelEmpresa(FicheroRespuestaSiltraListDto fichero)
        {
            // Produces "code - name". This same text labels the companies in TiposEmpresa and is
            // matched by the filter, so both depend on it.
            return fichero.CodigoEmpresa + " - " + fichero.RazonSocialEmpresa;
        }

        private string GetRutaSiltra(string documento)
        {
            // Returns empty when there is no sender or the sender has no SILTRA installation
            // folder.
            if (SelectedAutorizado == null || string.IsNullOrEmpty(SelectedAutorizado.DirectorioInstalacionSiltra))
                return string.Empty;
            // The path is the installation folder, then the subfolder configured as
            // Siltra_Subcarpeta_Ficheros_RNT_RLC_DCL, then "RNT" or "RLC".
            return Path.Combine(SelectedAutorizado.DirectorioInstalacionSiltra, ConfigManager.GetValue("Siltra_Subcarpeta_Ficheros_RNT_RLC_DCL"), documento);
        }
    }
}
