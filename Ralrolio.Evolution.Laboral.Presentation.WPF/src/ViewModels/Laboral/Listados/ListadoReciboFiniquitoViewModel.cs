/*
 * View model for the settlement receipt (finiquito) listing screen. Choosing a month loads, in the
 * background, the companies and centres that have finiquitos in it, and then the workers of the
 * chosen centres. The user's selections feed three actions: a print preview of every selected
 * worker's receipt; PDFs written to the company's reports folder, grouped by company, by centre or
 * by worker; and a per-worker PDF uploaded through AsesorDeskHelper. Every receipt report is built
 * from ListadoService.GetDatosReciboFiniquitos with the sequence, copy layout and copy count
 * currently on screen.
 */
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Reports;
using DevExpress.Xpf.Core;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using System.Windows;
using System.IO;
using Caliburn.Micro;
using System.Windows.Forms;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// Binds the screen to the "AccesoRecibosFiniquito" permission key through the restriction
    /// attribute.
    /// </summary>
    [AccessPermissionRestriction("AccesoRecibosFiniquito")]
    public class ListadoReciboFiniquitoViewModel :
        Parciales.FiltroGridEmpresaCentroGridTrabajadorViewModel,
        IListadoReciboFiniquitoViewModel
    {
        /// <summary>
        /// Backing fields for the bound options; each setter raises change notification so the view
        /// refreshes.
        /// </summary>
        private TipoSecuencia2Enum selectedTipoSecuencia;
        private TipoOrganizacionCopiasEnum selectedTipoOrganizacionCopias;
        /// <summary>
        /// Starts at the int default of zero until the view sets it, and is passed unchanged as the
        /// copy count to GetDatosReciboFiniquitos.
        /// </summary>
        private int numeroCopias;
        private String textoEspecial;
        /// <summary>
        /// Nullable so the screen can start without a receipt date; Initialize clears it.
        /// </summary>
        private DateTime? fechaRecibo;

        /// <summary>
        /// The services are stored before Initialize runs, because Initialize starts the company
        /// load on a background task.
        /// </summary>
        public ListadoReciboFiniquitoViewModel(IWindowManager windowManager,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IListadoService listadoService, INominasService nominasService,
            IPreferenciaService preferenciaService,
            IAsesorDeskService asesorDeskService) : base(
                listadoService, preferenciaService, asesorDeskService)
        {
            NominasService = nominasService;
            WindowManager = windowManager;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            // The report name is set before Initialize, so it is in place when loading starts.
            SetReportName("ReciboFiniquito");
            Initialize();
            this.Tittle = "Recibo de finiquito";
        }

        #region private properties
        private IWindowManager WindowManager { get; set; }

        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        private INominasService NominasService { get; set; }
        #endregion private properties

        #region override public properties
        /// <summary>
        /// Snaps any chosen date to a whole month. For example, a date on the 17th sets the start
        /// to the 1st and the end to the last day of that month.
        /// </summary>
        public override DateTime PeriodoInicial
        {
            get => base.PeriodoInicial;
            set
            {
                // Writes the base fields directly instead of calling the base setter, then raises
                // notifications for both period properties.
                periodoInicial = value.StartOfMonth();
                periodoFinal = value.EndOfMonth();
                NotifyOfPropertyChange(() => PeriodoInicial);
                NotifyOfPropertyChange(() => PeriodoFinal);
                // Each period change starts a new background company load, which is not awaited.
                Task.Factory.StartNew(() => { LoadEmpresas(); });
            }
        }
        #endregion override public properties


        #region public properties

        public TipoSecuencia2Enum SelectedTipoSecuencia
        {
            get => selectedTipoSecuencia;
            set
            {
                selectedTipoSecuencia = value;
                NotifyOfPropertyChange(() => SelectedTipoSecuencia);
            }
        }

        public TipoOrganizacionCopiasEnum SelectedTipoOrganizacionCopias
        {
            get => selectedTipoOrganizacionCopias;
            set
            {
                selectedTipoOrganizacionCopias = value;
                NotifyOfPropertyChange(() => SelectedTipoOrganizacionCopias);
            }
        }

        public int NumeroCopias
        {
            get => numeroCopias;
            set
            {
                numeroCopias = value;
                NotifyOfPropertyChange(() => NumeroCopias);
            }
        }

        public String TextoEspecial
        {
            get => textoEspecial;
            set
            {
                textoEspecial = value;
                NotifyOfPropertyChange(() => TextoEspecial);
            }
        }

        public DateTime? FechaRecibo
        {
            get => fechaRecibo;
            set
            {
                fechaRecibo = value;
                NotifyOfPropertyChange(() => FechaRecibo);
            }
        }

        public Boolean ImprimirCuentaPagosTransferencia { get; set; }

        /// <summary>
        /// Narrows the base AsesorDesk filter. A company must pass the base predicate and also have
        /// UpNominasResumenNominaCosteEmpresa or UpNominas set in its parametrisation.
        /// </summary>
        public override Func<EmpresaLaboralListadoDto, bool> PredicateAsesorDesk =>
            x => base.PredicateAsesorDesk(x) && (x.ParametrizacionAsesorDesk.UpNominasResumenNominaCosteEmpresa || x.ParametrizacionAsesorDesk.UpNominas);

        /// <summary>
        /// Builds a new translated dictionary each time it is read, for binding the sequence
        /// choices.
        /// </summary>
        public Dictionary<TipoSecuencia2Enum, string> TiposSecuencia =>
            EnumExtensions.GetTranslatedValues<TipoSecuencia2Enum>();

        public Dictionary<TipoOrganizacionCopiasEnum, string> TiposOrganizacionCopias =>
            EnumExtensions.GetTranslatedValues<TipoOrganizacionCopiasEnum>();

        #endregion public properties


        #region public methodos
        /// <summary>
        /// Uploads one finiquito PDF per selected worker. It walks selected companies, then their
        /// selected centres, then the selected workers whose IdCentro matches that centre.
        /// </summary>
        public override void ExportData()
        {
            if (Validate())
            {
                // The whole loop runs under the loading splash with the window locked.
                RunWithLoading(() =>
                {
                    // Collects upload error text across all workers so it can be shown once at the
                    // end.
                    string errorPCloud = string.Empty;
                    foreach (var empresa in Empresas.Where(x => x.IsSelected))
                    {
                        foreach (var centro in empresa.Centros.Where(y => y.IsSelected))
                        {
                            var trabListado = Trabajadores.Where(x => x.IsSelected && x.IdCentro == centro.Id);
                            foreach (var trabajador in trabListado)
                            {
                                // Month and year come from PeriodoInicial, and the month is not
                                // zero-padded, so March gives "_3_" in the name.
                                var nombreFichero = $"{PeriodoInicial.StartOfMonth().Year}_{PeriodoInicial.StartOfMonth().Month}_{trabajador.CifEmpresa}_{trabajador.CodigoEmpresa}_{trabajador.CodigoCentro}_{trabajador.CodigoTrabajador}_{trabajador.NumeroFicha}_Finiquito.pdf";
                                var nominasTrabajador = NominasService.GetSueldosFicheroDeFiniquito(trabajador, PeriodoInicial.StartOfMonth(), PeriodoInicial.EndOfMonth());
                                // Workers for whom GetSueldosFicheroDeFiniquito returns null or an
                                // empty list are skipped, so no file and no upload happen for
                                // them.
                                if (nominasTrabajador is { Count: > 0 })
                                {
                                    // The PDF goes to the system temp folder, and that path is
                                    // what is handed to the upload.
                                    var rutaNominaTrabajador = Path.Combine(Path.GetTempPath(), nombreFichero);
                                    new ReciboNominaHelper().ExportPdf(rutaNominaTrabajador, nominasTrabajador, false, CultureCode);
                                    // A newline is added only when earlier text exists, so
                                    // messages from different workers stay on separate lines
                                    // without a leading blank line.
                                    if (!string.IsNullOrEmpty(errorPCloud))
                                        errorPCloud += Environment.NewLine;
                                    AsesorDeskHelper asesorDeskHelper = new(AsesorDeskService);
                                    errorPCloud += asesorDeskHelper.UpDocumentoLaboralTrabajador(
                                        PeriodoInicial, empresa.NifCif, empresa.CodigoEmpresa, centro.CodigoCentro,
                                        trabajador, new List<string> { rutaNominaTrabajador }, TipoDocumentoAsesorDeskEnum.Finiquitos);
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(errorPCloud))
                    {
                        // Shown only if at least one upload returned text.
                        DisplayMessagesHelper.ShowNotificationCustom("AsesorDESK", errorPCloud);
                    }
                }, SplashScreenLock.Window);
            }
        }

        /// <summary>
        /// Builds the report for all selected workers off the UI thread, then either warns that
        /// there is no data or opens the ribbon preview.
        /// </summary>
        public async void ClickImprimir()
        {
            if (Validate())
            {
                IsLoadingDecoratorVisible = true;

                // The lambda uses the parameterless overload, so company, centre and worker
                // filters are all null.
                Func<ReportBase> createReport = () => CreateReport();

                // Report creation, including the service calls, runs on a worker thread while the
                // decorator is visible. The continuation returns to the caller's context to show
                // the result.
                var report = await Task.Factory.StartNew(createReport);

                IsLoadingDecoratorVisible = false;

                // An empty page count means no receipts were produced for the selection.
                if (report.Pages.Count == 0)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.InformeSinDatos, MessageBoxImage.Warning);
                }
                else
                {
                    // The print tool is disposed when the method leaves this block, after the
                    // modal preview closes.
                    using var tool = new ReportPrintTool(report);
                    // SaveState is false, so the preview window does not keep its layout between
                    // openings.
                    tool.PreviewForm.SaveState = false;
                    tool.PreviewForm.StartPosition = FormStartPosition.CenterScreen;
                    tool.ShowRibbonPreviewDialog();
                }
            }
        }



        /// <summary>
        /// Writes PDFs into the reports folder from the current company's preferences, one file per
        /// company, per centre or per worker, depending on SelectedTipoEnvioMail. This runs
        /// synchronously on the calling thread.
        /// </summary>
        public void ClickEnviar()
        {
            if (Validate())
            {
                if (RalrolioUserProvider.GetCurrentUser().SelectedEmpresa != null)
                {
                    // Preferences are looked up by the user's selected company and mail. The
                    // folder must be set and must exist, or nothing is written.
                    var pref = PreferenciaService.GetPreferenciasDeEmpresa(RalrolioUserProvider.GetCurrentUser().SelectedEmpresa, RalrolioUserProvider.GetCurrentUser().Mail);

                    if (pref is not null && !string.IsNullOrEmpty(pref.RutaInformes) && Directory.Exists(pref.RutaInformes))
                    {
                        var rutaInformes = pref.RutaInformes;

                        // The two enums are compared through their integer values.
                        if ((int)SelectedTipoEnvioMail == (int)TipoEnvioMailEnum.ReciboNominaPorEmpresa)
                        {
                            // Loops over every loaded company, not only the selected ones. Only
                            // selected workers count, though, so companies without selected
                            // workers yield empty reports and are skipped.
                            foreach (var empresa in Empresas)
                            {
                                // The file is named after the company name inside the reports
                                // folder. An existing file with that name is overwritten by
                                // ExportPDF.
                                var nombreFicheroEmpresa = $@"{rutaInformes}\{empresa.NombreEmpresa}" + ".pdf";

                                var reportsEmpresa = CreateReport(Trabajadores.Where(x => x.IdEmpresaLaboral == empresa.Id && x.IsSelected).ToList());

                                if (reportsEmpresa.Pages.Count > 0)
                                {
                                    ExportPDF(reportsEmpresa, nombreFicheroEmpresa);
                                }
                            }
                        }
                        else if ((int)SelectedTipoEnvioMail == (int)TipoEnvioMailEnum.ReciboNominaPorCentro)
                        {
                            // Flattens the centres of all loaded companies and names each file
                            // "company - centre".
                            foreach (var centro in Empresas.SelectMany(x => x.Centros))
                            {
                                var nombreFicheroCentro = $@"{rutaInformes}\{centro.NombreEmpresa} - {centro.NombreCentro}" + ".pdf";

                                var reportsCentro = CreateReport(Trabajadores.Where(x => x.IdCentro == centro.Id && x.IsSelected).ToList());

                                if (reportsCentro.Pages.Count > 0)
                                {
                                    ExportPDF(reportsCentro, nombreFicheroCentro);
                                }
                            }
                        }
                        else
                        {
                            // Distinct ids ensure each worker gets at most one file, even if the
                            // worker appears more than once in the list.
                            var idsTrabajadores = Trabajadores.Select(x => x.Id).Distinct();

                            foreach (var id in idsTrabajadores)
                            {
                                // Takes the first selected entry for that id; ids with no selected
                                // entry produce nothing.
                                var trabajador = Trabajadores.FirstOrDefault(x => x.Id == id && x.IsSelected);

                                if (trabajador != null)
                                {
                                    var nombreFicheroTrabajador = $@"{rutaInformes}\{trabajador.NombreTrabajador}" + ".pdf";
                                    // Uses the list-based CreateReport, so the special text is
                                    // empty and the view's CultureCode is used.
                                    var reportsTrabajadores = CreateReport(new List<TrabajadorListadoDto>() { trabajador });

                                    if (reportsTrabajadores.Pages.Count > 0)
                                    {
                                        ExportPDF(reportsTrabajadores, nombreFicheroTrabajador);
                                    }
                                }
                            }
                        }

                        // Shown whenever the folder was valid, even if no file was written.
                        DXMessageBox.Show($"{Labels.EnvioPdfNomina} {rutaInformes}", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        DXMessageBox.Show(Labels.EnvioPdfNominaError, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ErrorRutaInformes, MessageBoxImage.Warning);
                }
            }
        }
        #endregion public methodos


        #region protected methodos
        /// <summary>
        /// Sets the screen to the current month and starts the first company load. The fields are
        /// written directly rather than through the PeriodoInicial setter, so only one background
        /// load is started here.
        /// </summary>
        protected override void Initialize()
        {
            LoadingContenido = Ralrolio.Evolution.Presentation.Resources.Labels.Cargando;
            // Tells the base loader to load workers in worker mode.
            TipoCargaTrabajadores = Parciales.TipoCargaTrabajadores.Trabajadores;
            periodoInicial = DateTime.Now.StartOfMonth();
            periodoFinal = periodoInicial.EndOfMonth();
            FechaRecibo = null;
            NotifyOfPropertyChange(() => PeriodoInicial);
            NotifyOfPropertyChange(() => PeriodoFinal);
            // Includes companies relevant to AsesorDesk in the loaded list, which
            // PredicateAsesorDesk then narrows.
            mostrarEmpresasAsesorDesk = true;
            Task.Factory.StartNew(() => { LoadEmpresas(); });
        }

        /// <summary>
        /// Supplies the base loader with only the companies and centres that have finiquitos in the
        /// current period.
        /// </summary>
        protected override IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            return ListadoService.GetEmpresasCentrosConFiniquitos(PeriodoInicial);
        }

        /// <summary>
        /// Supplies, for the chosen centres, only the workers with a finiquito in the current
        /// period.
        /// </summary>
        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            return ListadoService.GetTrabajadoresConFiniquito(centros, PeriodoInicial);
        }
        #endregion protected methodos


        #region private methodos
        /// <summary>
        /// Preview entry point: no filters and a null culture code.
        /// </summary>
        private ReportBase CreateReport()
        {
            return CreateReportEmpresaCentroTrabajador(null, null, null, null);
        }

        /// <summary>
        /// Starts from all selected workers and narrows them in turn by company code, centre code
        /// and IdFichaReferida for whichever arguments are given. The centre filter matches on code
        /// alone unless a company is also passed.
        /// </summary>
        protected override ReportBase CreateReportEmpresaCentroTrabajador(
            EmpresaLaboralListadoDto empresa = null,
            CentroListadoDto centro = null,
            TrabajadorListadoDto trabajador = null,
            string cultureCode = null
            )
        {
            var report = new ReportBase();
            // The empty document is generated first so its page collection can receive the pages
            // copied from each per-receipt report.
            _ = report.CreateDocument();

            var trabajadoresSeleccionados = Trabajadores.Where(x => x.IsSelected).ToList();

            if (empresa is not null)
            {
                trabajadoresSeleccionados = trabajadoresSeleccionados.Where(x => x.CodigoEmpresa == empresa.CodigoEmpresa).ToList();
            }

            if (centro is not null)
            {
                trabajadoresSeleccionados = trabajadoresSeleccionados.Where(x => x.CodigoCentro == centro.CodigoCentro).ToList();
            }

            if (trabajador is not null)
            {
                trabajadoresSeleccionados = trabajadoresSeleccionados.Where(x => x.IdFichaReferida == trabajador.IdFichaReferida).ToList();
            }

            // Sequence, copy organisation and copy count all come from the screen's
            // current values.
            var reciboFiniquitoDtoCollection = ListadoService.GetDatosReciboFiniquitos(trabajadoresSeleccionados, PeriodoInicial, SelectedTipoSecuencia, SelectedTipoOrganizacionCopias, NumeroCopias);

            // One helper serves every nómina in the loop.
            var reciboFiniquitoHelper = new ReciboFiniquitoHelper();

            // Each nómina may give several reports (for example, one per copy), and their pages
            // are appended in the order the service returned them.
            foreach (NominaDto nominaDto in reciboFiniquitoDtoCollection)
            {
                // Unlike the list-based overload, this one passes the screen's TextoEspecial and
                // the caller's culture code.
                foreach (ReportBase rpt in reciboFiniquitoHelper.GetReciboFiniquito(nominaDto, nominaDto.ReciboFiniquito, TextoEspecial, cultureCode))
                {
                    report.Pages.AddRange(rpt.Pages);
                }
            }

            FormatoNombreDocumentosDto formato = null;

            if (reciboFiniquitoDtoCollection != null && reciboFiniquitoDtoCollection.Count > 0)
            {
                if (trabajador is not null)
                {
                    formato = reciboFiniquitoDtoCollection.FirstOrDefault().Formato;
                }
                else if (centro is not null)
                {
                    formato = reciboFiniquitoDtoCollection.Where(x => x.IdCentro == centro.Id).Select(x => x.Formato).FirstOrDefault();
                }
                else if (empresa is not null)
                {
                    formato = reciboFiniquitoDtoCollection.Where(x => x.IdEmpresaLaboral == empresa.Id).Select(x => x.Formato).FirstOrDefault();
                }
            }

            // The file name is built from the "Finiquito_" prefix, the ".pdf" extension and
            // whichever company, centre and worker were given.
            report.NombreFichero = GetNombreFichero("Finiquito_", ".pdf", empresa, centro, trabajador);

            return report;
        }


        /// <summary>
        /// Builds a combined report for an explicit worker list, with no further selection
        /// filtering. ClickEnviar uses it for per-company, per-centre and per-worker files.
        /// </summary>
        private ReportBase CreateReport(IList<TrabajadorListadoDto> trabajadores)
        {

            var report = new ReportBase();
            _ = report.CreateDocument();

            // Uses the same on-screen sequence, copy layout and copy count as the preview path.
            var reciboFiniquitoDtoCollection = ListadoService.GetDatosReciboFiniquitos(trabajadores, PeriodoInicial, SelectedTipoSecuencia, SelectedTipoOrganizacionCopias, NumeroCopias);

            var reciboFiniquitoHelper = new ReciboFiniquitoHelper();

            foreach (NominaDto nominaDto in reciboFiniquitoDtoCollection)
            {
                // Passes an empty special text and the view's CultureCode.
                foreach (ReportBase rpt in reciboFiniquitoHelper.GetReciboFiniquito(nominaDto, nominaDto.ReciboFiniquito, string.Empty, CultureCode))
                {
                    report.Pages.AddRange(rpt.Pages);
                }
            }

            // No file name is set here; ClickEnviar supplies its own path when exporting.
            return report;
        }
        #endregion private methodos
    }
}
