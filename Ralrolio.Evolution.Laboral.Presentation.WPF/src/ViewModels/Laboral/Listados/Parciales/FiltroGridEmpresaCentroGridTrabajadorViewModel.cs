/*
 * Base for listing screens with three linked grids: companies, their centres, and the workers of
 * the ticked centres. Ticking a company or centre, changing the period or finishing the company
 * load all end in UpdateTrabajadores. That method asks ObtenerTrabajadores for the rows, merges
 * repeated workers and refreshes the count labels. CreateReport resolves reports by name from the
 * Unity container and feeds them from GetReportDataSource; CreateReportEmpresaCentroTrabajador
 * does the same per company, centre or worker. Printing, PDF and Excel export, file writing and
 * mail sending all build on those, and files go to the report folder of the preferences, which
 * must exist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using DevExpress.XtraPrinting;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Reports;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales
{
    /// <summary>
    /// A listing or process screen over the companies and centres of a period and the workers of
    /// the ticked centres. Its report (ReportName) prints, exports or is mailed per company,
    /// centre or worker with the data GetReportDataSource gives for each.
    /// </summary>
    public abstract class FiltroGridEmpresaCentroGridTrabajadorViewModel : FiltroGridEmpresaViewModel
    {
        /// <summary>
        /// All workers of the ticked centres, one row per worker Id.
        /// </summary>
        private ObservableCollection<TrabajadorListadoDto> trabajadores;
        /// <summary>
        /// A separate collection with the same rows, made anew by each rebuild.
        /// </summary>
        private ObservableCollection<TrabajadorListadoDto> trabajadoresFiltrados;
        /// <summary>
        /// Protected, so derived screens can read or set the flag without running the property
        /// setter's rebuild.
        /// </summary>
        protected bool visualizarTrabajadoresConFechaDeBaja;
        private bool mostrarChecksBaja;
        private bool mostrarCheckTrabajadoresBaja;
        private bool mostrarNumeroFicha;
        private bool mostrarDocumentosAdicionales;
        private bool mostrarCentros = true;
        private bool expandedCenters;
        private bool showSummaryTrabajadores;
        private Visibility periodoInicialVisibility = Visibility.Visible;
        private TipoEnvioMailEnum selectedTipoEnvioMail;
        private string labelSeleccioneEmpresas;
        private string labelSeleccioneTrabajadores;

        protected FiltroGridEmpresaCentroGridTrabajadorViewModel(IListadoService listadoService, IPreferenciaService preferenciaService = null, IAsesorDeskService asesorDeskService = null)
            : base(listadoService, preferenciaService, asesorDeskService)
        {
            // Starts true: outside ListenerEmpresa, a centre tick rebuilds the worker grid itself.
            BlockCentrosSelectAll = true;
        }

        public ObservableCollection<TrabajadorListadoDto> Trabajadores
        {
            get { return trabajadores; }
            set
            {
                trabajadores = value;
                NotifyOfPropertyChange(() => Trabajadores);
            }
        }

        public ObservableCollection<TrabajadorListadoDto> TrabajadoresFiltrados
        {
            get { return trabajadoresFiltrados; }
            set
            {
                trabajadoresFiltrados = value;
                NotifyOfPropertyChange(() => TrabajadoresFiltrados);
            }
        }

        public TipoCargaTrabajadores TipoCargaTrabajadores { get; set; }

        public virtual bool VisualizarTrabajadoresConFechaDeBaja
        {
            get { return visualizarTrabajadoresConFechaDeBaja; }
            set
            {
                visualizarTrabajadoresConFechaDeBaja = value;
                NotifyOfPropertyChange(() => VisualizarTrabajadoresConFechaDeBaja);
                // Rebuilds at once. The flag only changes which service call runs when no final
                // period is set (see ObtenerTrabajadores).
                UpdateTrabajadores();
            }
        }

        public bool MostrarChecksBaja
        {
            get { return mostrarChecksBaja; }
            set { mostrarChecksBaja = value; NotifyOfPropertyChange(() => MostrarChecksBaja); }
        }

        public bool MostrarCheckTrabajadoresBaja
        {
            get { return mostrarCheckTrabajadoresBaja; }
            set { mostrarCheckTrabajadoresBaja = value; NotifyOfPropertyChange(() => MostrarCheckTrabajadoresBaja); }
        }

        public bool MostrarNumeroFicha
        {
            get { return mostrarNumeroFicha; }
            set { mostrarNumeroFicha = value; NotifyOfPropertyChange(() => MostrarNumeroFicha); }
        }

        public bool MostrarDocumentosAdicionales
        {
            get { return mostrarDocumentosAdicionales; }
            set { mostrarDocumentosAdicionales = value; NotifyOfPropertyChange(() => MostrarDocumentosAdicionales); }
        }

        public bool MostrarCentros
        {
            get { return mostrarCentros; }
            set { mostrarCentros = value; NotifyOfPropertyChange(() => MostrarCentros); }
        }

        public bool ExpandedCenters
        {
            get { return expandedCenters; }
            set { expandedCenters = value; NotifyOfPropertyChange(() => ExpandedCenters); }
        }

        public bool ShowSummaryTrabajadores
        {
            get { return showSummaryTrabajadores; }
            set { showSummaryTrabajadores = value; NotifyOfPropertyChange(() => ShowSummaryTrabajadores); }
        }

        public Visibility PeriodoInicialVisibility
        {
            get { return periodoInicialVisibility; }
            set { periodoInicialVisibility = value; NotifyOfPropertyChange(() => PeriodoInicialVisibility); }
        }

        /// <summary>
        /// While false, a centre ticked by its company adds no workers by itself: the company's
        /// listener loads them.
        /// </summary>
        public bool BlockCentrosSelectAll { get; set; }

        public virtual Dictionary<TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get { return EnumExtensions.GetTranslatedValues<TipoEnvioMailEnum>(); }
        }

        public TipoEnvioMailEnum SelectedTipoEnvioMail
        {
            get { return selectedTipoEnvioMail; }
            set { selectedTipoEnvioMail = value; NotifyOfPropertyChange(() => SelectedTipoEnvioMail); }
        }

        public string LabelSeleccioneEmpresas
        {
            get { return labelSeleccioneEmpresas; }
            set { labelSeleccioneEmpresas = value; NotifyOfPropertyChange(() => LabelSeleccioneEmpresas); }
        }

        public string LabelSeleccioneTrabajadores
        {
            get { return labelSeleccioneTrabajadores; }
            set { labelSeleccioneTrabajadores = value; NotifyOfPropertyChange(() => LabelSeleccioneTrabajadores); }
        }

        /// <summary>
        /// The headings of the grids with their "(selected/total)" counts.
        /// </summary>
        public void ActualizarEtiquetas()
        {
            // Null lists count as empty: with 2 of 5 companies ticked and no workers, the labels
            // end in (2/5) and (0/0).
            var empresas = Empresas ?? new ObservableCollection<EmpresaLaboralListadoDto>();
            var lista = Trabajadores ?? new ObservableCollection<TrabajadorListadoDto>();
            LabelSeleccioneEmpresas = ResourceProviderFactory.TranslateLabel("SeleccioneEmpresas") + " (" + empresas.Count(e => e.IsSelected) + "/" + empresas.Count + ")";
            LabelSeleccioneTrabajadores = ResourceProviderFactory.TranslateLabel("SeleccioneTrabajadores") + " (" + lista.Count(t => t.IsSelected) + "/" + lista.Count + ")";
        }

        /// <summary>
        /// Rebuilds the worker grid from the ticked centres; a worker with several records
        /// (ContainTrabajador) appears once with the records joined (SetFichas).
        /// </summary>
        protected virtual void UpdateTrabajadores()
        {
            // Gathers the centres of all companies, skipping companies with no centre list, and
            // keeps only the ticked ones.
            var centros = (Empresas ?? new ObservableCollection<EmpresaLaboralListadoDto>())
                .Where(e => e.Centros != null).SelectMany(e => e.Centros).Where(c => c.IsSelected).ToList();
            // A new collection is assigned, so the previous rows and their ticks are dropped.
            Trabajadores = new ObservableCollection<TrabajadorListadoDto>();
            // With no ticked centre the service is not called and the grid stays empty; a null
            // result from the service also counts as no rows.
            if (centros.Count > 0)
            {
                foreach (var t in ObtenerTrabajadores(centros) ?? new List<TrabajadorListadoDto>())
                {
                    // Repeated workers are merged: Id 10 returned once with record 1 and again
                    // with record 2 gives one row with records 1 and 2.
                    if (ContainTrabajador(Trabajadores, t))
                        SetFichas(t);
                    else
                        Trabajadores.Add(t);
                }
            }
            // The filtered copy is made after the merge, so both lists hold the same rows; the
            // labels are then recounted.
            TrabajadoresFiltrados = new ObservableCollection<TrabajadorListadoDto>(Trabajadores);
            ActualizarEtiquetas();
        }

        protected virtual IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            // Branch order: professionals, settlement workers and workers in service, chosen by
            // load type. Otherwise the range overload runs when a final period exists, else the
            // overload taking VisualizarTrabajadoresConFechaDeBaja.
            if (TipoCargaTrabajadores == TipoCargaTrabajadores.Profesionales)
            {
                // Professionals are loaded per company, for every company with at least one ticked
                // centre. Their range ends at PeriodoFinal, or at the end of PeriodoInicial's
                // month.
                var empresas = Empresas.Where(e => e.Centros != null && e.Centros.Any(centros.Contains)).ToList();
                return ListadoService.GetTrabajadoresProfesionales(empresas, PeriodoInicial, PeriodoFinal ?? PeriodoInicial.EndOfMonth());
            }
            if (TipoCargaTrabajadores == TipoCargaTrabajadores.TrabajadoresCalculoFiniquito)
            {
                return ListadoService.GetTrabajadoresConFiniquito(centros, PeriodoInicial);
            }
            if (TipoCargaTrabajadores == TipoCargaTrabajadores.TrabajadoresEnAlta)
            {
                return ListadoService.GetTrabajadores(centros, PeriodoInicial, false);
            }
            if (PeriodoFinal.HasValue)
            {
                return ListadoService.GetTrabajadores(centros, PeriodoInicial, PeriodoFinal.Value);
            }
            return ListadoService.GetTrabajadores(centros, PeriodoInicial, VisualizarTrabajadoresConFechaDeBaja);
        }

        protected virtual bool ContainTrabajador(ObservableCollection<TrabajadorListadoDto> trabajadores, TrabajadorListadoDto t)
        {
            // Two rows are the same worker when their Id matches, whatever their records.
            return trabajadores.Any(x => x.Id == t.Id);
        }

        /// <summary>
        /// Adds the records of t to the worker already in the grid.
        /// </summary>
        protected virtual void SetFichas(TrabajadorListadoDto t)
        {
            // In UpdateTrabajadores this runs only after ContainTrabajador matched the Id, so
            // First finds a row. Union keeps each record id once.
            var trabajador = Trabajadores.First(x => x.Id == t.Id);
            trabajador.IdsFichasReferidas = trabajador.IdsFichasReferidas.Union(t.IdsFichasReferidas).ToList();
        }

        protected override void ListenerEmpresa(object obj)
        {
            // Lowered while the base class handles the company tick, so the centre ticks it causes
            // do not each rebuild the worker grid. It is raised again, then a single rebuild
            // follows.
            BlockCentrosSelectAll = false;
            base.ListenerEmpresa(obj);
            BlockCentrosSelectAll = true;
            UpdateTrabajadores();
        }

        protected override void ListenerCentro(object obj)
        {
            // Rebuilds only when not inside a company tick (see ListenerEmpresa).
            if (BlockCentrosSelectAll)
            {
                UpdateTrabajadores();
            }
        }

        /// <summary>
        /// The worker services take the period, so a period change rebuilds the grid.
        /// </summary>
        protected override void OnPeriodoChanged()
        {
            UpdateTrabajadores();
        }

        protected override void OnEmpresasLoaded()
        {
            UpdateTrabajadores();
        }

        /// <summary>
        /// The report folder of the preferences; it must exist.
        /// </summary>
        public virtual string GetRuta()
        {
            // Null preferences or an empty path lead to the same DirectoryNotFoundException as a
            // missing folder.
            return CarpetaExistente(PreferenciaService.GetPreferenciasComun()?.RutaInformes);
        }

        /// <summary>
        /// A folder of the preferences (the reports', the contracts'...); it must exist.
        /// </summary>
        protected static string CarpetaExistente(string ruta)
        {
            if (!string.IsNullOrEmpty(ruta) && Directory.Exists(ruta))
            {
                return ruta;
            }
            // The message is always the translated ErrorRutaInformes label, whichever preference
            // the folder came from.
            throw new DirectoryNotFoundException(ResourceProviderFactory.TranslateLabel("ErrorRutaInformes"));
        }

        /// <summary>
        /// Writes the ticked workers' file into the screen's folder (GetRuta), named by the prefix,
        /// the month and the format, and says where; or says why nothing was written.
        /// </summary>
        protected void EscribirFicheroSeleccionados(string prefijo, string formato, Func<List<TrabajadorListadoDto>, string, string> escribir)
        {
            // Checks run in order, first for no ticked worker and then for a missing folder. Each
            // has its own message, and no file is written.
            var seleccionados = (Trabajadores ?? new ObservableCollection<TrabajadorListadoDto>()).Where(t => t.IsSelected).ToList();
            if (seleccionados.Count == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, ResourceProviderFactory.TranslateLabel("NoSeleccionadoNingunTrabajador"));
                return;
            }
            string ruta;
            try
            {
                // The name carries no company, centre or worker code: prefix X and format .txt
                // give X_, then the six year-month digits, then .txt.
                ruta = Path.Combine(GetRuta(), GetNombreFichero(prefijo, formato));
            }
            catch (DirectoryNotFoundException ex)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, ex.Message, MessageBoxImage.Warning);
                return;
            }
            // The writer gets the selected rows and the proposed path and returns the path it
            // wrote, or null or empty when it wrote nothing.
            ruta = RunWithLoading(() => escribir(seleccionados, ruta));
            if (string.IsNullOrEmpty(ruta))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, ResourceProviderFactory.TranslateLabel("FicheroNoCreado"));
                return;
            }
            // The label is formatted with the file name first and the folder second.
            DisplayMessagesHelper.ShowMessageBox(string.Empty, string.Format(ResourceProviderFactory.TranslateLabel("FicheroGeneradoEn"), Path.GetFileName(ruta), Path.GetDirectoryName(ruta)));
        }

        /// <summary>
        /// The rows of the report for one company, centre or worker; null when the screen gives
        /// none by recipient.
        /// </summary>
        public virtual object GetReportDataSource(string codigoEmpresa, string codigoCentro = null, string codigoTrabajador = null)
        {
            // The base returns null, so CreateReport falls back to the screen's whole rows; a
            // screen without an override sends the same whole listing to each recipient.
            return null;
        }

        /// <summary>
        /// The report registered under the name, in the culture, with the parameters and rows
        /// (the screen's own rows when none are given), its document created.
        /// </summary>
        public virtual ReportBase CreateReport(string nameReport, Dictionary<string, object> parameters = null, object dataSource = null, string cultureCode = "")
        {
            // Resolved from the Unity container under the report name, with cultureCode, after
            // Safe, passed to its constructor as a parameter override.
            var report = ContainerBootstrapper.Container.Resolve<ReportBase>(nameReport, new ParameterOverride("cultureCode", cultureCode.Safe()));
            if (parameters != null)
            {
                report.SetReportParameterCollection(parameters);
            }
            // Rows passed in take precedence over the screen's own. If both are null, a
            // ReportEmptyException with the no-data label is thrown, and EnviarMail records it per
            // recipient.
            report.DataSource = dataSource ?? GetReportDataSource();
            if (report.DataSource == null)
            {
                throw new ReportEmptyException(ResourceProviderFactory.TranslateLabel("InformeSinDatos"));
            }
            // Set before CreateDocument, so building the document does not prompt for parameter
            // values.
            report.RequestParameters = false;
            report.CreateDocument();
            return report;
        }

        /// <summary>
        /// The report of one company, centre or worker; the whole report when none is given.
        /// </summary>
        protected virtual ReportBase CreateReportEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null, string cultureCode = "")
        {
            // With no company, the whole listing is used; with a company, its code and any centre
            // and worker codes go to the per-recipient overload. Parameters always come from
            // GetReportParameters.
            var dataSource = empresa == null ? GetReportDataSource() : GetReportDataSource(empresa.CodigoEmpresa, centro?.CodigoCentro, trabajador?.CodigoTrabajador);
            return CreateReport(ReportName, GetReportParameters(), dataSource, cultureCode);
        }

        /// <summary>
        /// The report of one company, centre or worker written as a PDF in the report folder;
        /// its path.
        /// </summary>
        protected virtual string CreateFileEmpresaCentroTrabajador(EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null, string cultureCode = null)
        {
            var report = CreateReportEmpresaCentroTrabajador(empresa, centro, trabajador, cultureCode);
            // Named after ReportName: report R for company 01 and centre 2 gives R_01_2_, then the
            // year and month, then .pdf.
            var ruta = Path.Combine(GetRuta(), GetNombreFichero(ReportName + "_", ".pdf", empresa, centro, trabajador));
            report.ExportPDF(ruta);
            return ruta;
        }

        /// <summary>
        /// The prefix, then the codes of the company, centre and worker given, and the format.
        /// </summary>
        protected string GetNombreFichero(string prefijo, string formato, EmpresaLaboralListadoDto empresa = null, CentroListadoDto centro = null, TrabajadorListadoDto trabajador = null)
        {
            // Null or empty codes are dropped, so underscores join only the codes present.
            var partes = new[] { empresa?.CodigoEmpresa, centro?.CodigoCentro, trabajador?.CodigoTrabajador }.Where(p => !string.IsNullOrEmpty(p));
            // The month of PeriodoInicial is always appended, as four year digits and two month
            // digits.
            return prefijo + string.Join("_", partes) + "_" + PeriodoInicial.ToString("yyyyMM") + formato;
        }

        public override void ExportPDF()
        {
            // The report is built under the loading overlay; the PDF is then opened with the
            // program the system associates with it.
            var report = RunWithLoading(() => CreateReportEmpresaCentroTrabajador(null, null, null, CultureCode));
            var ruta = Path.Combine(GetRuta(), GetNombreFichero(ReportName + "_", ".pdf"));
            report.ExportPDF(ruta);
            System.Diagnostics.Process.Start(ruta);
        }

        public override void ExportExcel()
        {
            // Exports the whole report to a single workbook in the report folder.
            ExportExcel(RunWithLoading(() => CreateReportEmpresaCentroTrabajador(null, null, null, CultureCode)), GetRuta(), XlsxExportMode.SingleFile);
        }

        /// <summary>
        /// Writes the report as a PDF at the path given.
        /// </summary>
        public virtual void ExportPDF(ReportBase informe, string ruta)
        {
            informe.ExportPDF(ruta);
        }

        /// <summary>
        /// Writes the report as Excel in the folder, in the mode given.
        /// </summary>
        public virtual void ExportExcel(ReportBase informe, string ruta, XlsxExportMode exportMode)
        {
            // Named after ReportName with no codes; Process.Start opens the file once it is
            // written.
            var fichero = Path.Combine(ruta, GetNombreFichero(ReportName + "_", ".xlsx"));
            informe.ExportToXlsx(fichero, new XlsxExportOptions { ExportMode = exportMode });
            System.Diagnostics.Process.Start(fichero);
        }

        /// <summary>
        /// After confirmation, mails the report to each company, centre or worker of the ticked
        /// workers (SelectedTipoEnvioMail) and shows the result of each sending.
        /// </summary>
        public override void SendMail()
        {
            // Validation runs before the confirmation, so an invalid screen asks nothing.
            if (!Validate() || !DisplayMessagesHelper.ShowConfirmationBox(string.Empty, ResourceProviderFactory.TranslateDialogLabel("ConfrmacionEnvioEmail")))
            {
                return;
            }
            // All sending happens under the loading overlay, and the result window lists one line
            // per recipient.
            var resultado = RunWithLoading(() => SendMailResultado());
            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            windowManager.ShowDialog(new ResultadoCalculoViewModel(resultado));
        }

        protected virtual ResultadoCalculoDto SendMailResultado()
        {
            return EnviarMails((empresa, centro, trabajador) =>
            {
                var report = CreateReportEmpresaCentroTrabajador(empresa, centro, trabajador, CultureCode);
                // The export leaves the stream at its end; EnviarMail rewinds it before sending.
                var stream = new MemoryStream();
                report.ExportToPdf(stream);
                return stream;
            }, ".pdf");
        }

        /// <summary>
        /// As SendMailResultado, with the file CreateFileEmpresaCentroTrabajador writes for each.
        /// </summary>
        protected ResultadoCalculoDto SendMailResultadoByFile(string extension = ".pdf")
        {
            return EnviarMails((empresa, centro, trabajador) =>
            {
                var ruta = CreateFileEmpresaCentroTrabajador(empresa, centro, trabajador, CultureCode);
                // A null or empty path gives a null stream, which EnviarMail records as no data.
                // Otherwise the file's bytes are copied into memory.
                return string.IsNullOrEmpty(ruta) ? null : new MemoryStream(File.ReadAllBytes(ruta));
            }, extension);
        }

        private ResultadoCalculoDto EnviarMails(Func<EmpresaLaboralListadoDto, CentroListadoDto, TrabajadorListadoDto, MemoryStream> adjunto, string extension)
        {
            // A single result headed by the translated Empresa label, with one line added per
            // recipient.
            var resultado = new ResultadoCalculoDto(ResourceProviderFactory.TranslateLabel("Empresa"));
            var preferencia = PreferenciaService.GetPreferenciasComun();
            var seleccionados = Trabajadores.Where(t => t.IsSelected).ToList();
            // Only companies with a ticked worker are visited, matched by company code; centres
            // are matched the same way by company and centre code. Three ticked workers in two
            // centres of one company give one, two or three mails in company, centre or worker
            // mode.
            foreach (var empresa in Empresas.Where(e => seleccionados.Any(t => t.CodigoEmpresa == e.CodigoEmpresa)))
            {
                // Company mode sends one mail per company to its Email, with the company-level
                // report, and skips the centre loop.
                if (SelectedTipoEnvioMail == TipoEnvioMailEnum.TipoEnvioMailEnum_Empresa)
                {
                    EnviarMail(resultado, preferencia, empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa, empresa.Email,
                        GetSubjectEmail(empresa.NifCif), GetBodyEmail(empresa.NifCif, empresa.NombreEmpresa), () => adjunto(empresa, null, null), extension);
                    continue;
                }
                foreach (var centro in empresa.Centros.Where(c => seleccionados.Any(t => t.CodigoEmpresa == empresa.CodigoEmpresa && t.CodigoCentro == c.CodigoCentro)))
                {
                    // Centre mode sends one mail per centre to the centre's Email, with that
                    // centre's report.
                    if (SelectedTipoEnvioMail == TipoEnvioMailEnum.TipoEnvioMailEnum_Centro)
                    {
                        EnviarMail(resultado, preferencia, empresa.CodigoEmpresa + " - " + empresa.NombreEmpresa + " - " + centro.CodigoCentro, centro.Email,
                            GetSubjectEmail(empresa.NifCif, centro.NombreCentro), GetBodyEmail(empresa.NifCif, empresa.NombreEmpresa, centro.CodigoCentro), () => adjunto(empresa, centro, null), extension);
                        continue;
                    }
                    // Worker mode sends one mail per ticked worker of the centre, to the address
                    // ListadoService finds for the worker's IdFichaReferida.
                    foreach (var trabajador in seleccionados.Where(t => t.CodigoEmpresa == empresa.CodigoEmpresa && t.CodigoCentro == centro.CodigoCentro))
                    {
                        EnviarMail(resultado, preferencia, trabajador.CodigoTrabajador + " - " + trabajador.NombreCompleto, ListadoService.GetEmailTrabajador(trabajador.IdFichaReferida),
                            GetSubjectEmail(empresa.NifCif, centro.NombreCentro), GetBodyEmail(empresa.NifCif, empresa.NombreEmpresa, centro.CodigoCentro), () => adjunto(empresa, centro, trabajador), extension);
                    }
                }
            }
            return resultado;
        }

        private void EnviarMail(ResultadoCalculoDto resultado, PreferenciaDto preferencia, string destinatario, string email, string subject, string body, Func<MemoryStream> adjunto, string extension)
        {
            try
            {
                // The attachment is built before the address is checked, so a report with no data
                // is recorded as such even when the address is also missing.
                var stream = adjunto();
                if (stream == null)
                {
                    resultado.AnyadirLinea(new LineaResultadoCalculoDto(destinatario, ResourceProviderFactory.TranslateLabel("InformeSinDatos"), null, null, null));
                }
                else if (string.IsNullOrEmpty(email))
                {
                    resultado.AnyadirLinea(new LineaResultadoCalculoDto(destinatario, ResourceProviderFactory.TranslateLabel("EmailNoConfigurado"), null, null, null));
                }
                else
                {
                    // Rewinds to the start, since exporting leaves the position at the end.
                    stream.Seek(0, SeekOrigin.Begin);
                    var smtp = MailHelper.GetSmtpClient(preferencia.SmptClient, preferencia.Puerto, preferencia.UserEmail, preferencia.PasswordEmail, preferencia.SSL);
                    // The attachment is named by the subject plus the extension. SMTP settings,
                    // sender and copies come from the shared preferences.
                    MailHelper.Send(smtp, email, preferencia.From, preferencia.Cc, preferencia.Bcc, subject, body, new Dictionary<string, MemoryStream> { { subject + extension, stream } });
                    resultado.AnyadirLinea(new LineaResultadoCalculoDto(destinatario, ResourceProviderFactory.TranslateLabel("Enviado"), null, null, null));
                }
            }
            catch (ReportEmptyException)
            {
                // Caught ahead of the general catch, so an empty report reads as no data rather
                // than as the exception's message. Any other failure records its message, and the
                // loops go on to the next recipient.
                resultado.AnyadirLinea(new LineaResultadoCalculoDto(destinatario, ResourceProviderFactory.TranslateLabel("InformeSinDatos"), null, null, null));
            }
            catch (Exception ex)
            {
                resultado.AnyadirLinea(new LineaResultadoCalculoDto(destinatario, ex.Message, null, null, null));
            }
        }
    }
}
