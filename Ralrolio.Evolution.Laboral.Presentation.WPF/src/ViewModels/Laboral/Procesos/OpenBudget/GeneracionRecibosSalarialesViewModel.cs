/*
 * Generates salary receipt PDFs for the selected companies, centres and workers, and packs them
 * into one zip file that the user picks, together with an index file. Save runs Validate. Validate
 * needs the base filter checks to pass and at least one receipt type ticked. ImprimirRecibos then
 * asks for the zip path, walks the months of the period and each selected centre that has a
 * selected worker, and calls CrearRecibos once per ticked type. CrearRecibos writes PDFs to the
 * temp folder, appends their paths to the shared PathsPDFs list and returns one index line per
 * PDF, which ImprimirRecibos joins. The Incluir properties decide whether atrasos and bonus
 * amounts go inside the nomina receipt or into files of their own.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Procesos.OpenBudget
{
    using Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;

    using global::Caliburn.Micro;

    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Application.Helpers;
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Presentation.Helpers;
    using Ralrolio.Core.Presentation.Restricters;
    using Ralrolio.Evolution.Application.Services.Interfaces;
    using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Procesos.OpenBudget;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
    using Ralrolio.Evolution.Reports;
    using Unity;
    using Unity.Resolution;

    /// <summary>
    /// View model behind the receipt generation screen. It adds receipt type checkboxes to the
    /// company, centre and worker filter grids it inherits, and turns the selection into a zip of
    /// PDFs.
    /// </summary>
    [AccessPermissionRestriction("AccesoGeneracionRecibosSalariales")]
    public class GeneracionRecibosSalarialesViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel,
        IGeneracionRecibosSalarialesViewModel, IOpenBudgetRestriction
    {
        /// <summary>
        /// Only the nomina receipt is ticked when the screen opens; every other receipt type starts
        /// unticked.
        /// </summary>
        private bool incluirNomina = true;

        private bool incluirPagaExtra;

        private bool incluirFiniquito;

        private bool incluirAtrasos;

        private bool incluirBonus;

        /// <summary>
        /// When this and incluirAtrasos are both true, the atrasos are printed inside the nomina
        /// receipt and no separate atraso files are generated.
        /// </summary>
        private bool incluirAtrasosEnReciboNomina;

        /// <summary>
        /// Same role as incluirAtrasosEnReciboNomina, but for bonus amounts.
        /// </summary>
        private bool incluirBonusEnReciboNomina;

        /// <summary>
        /// The third base argument is passed as null, and the services are stored for the receipt
        /// queries below.
        /// </summary>
        public GeneracionRecibosSalarialesViewModel(
            IWindowManager windowManager,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IListadoService listadoService,
            IPreferenciaService preferenciaService,
            INominasService nominasService)
            : base(listadoService, preferenciaService, null)
        {
            this.NominasService = nominasService;
            this.WindowManager = windowManager;
            this.RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;

            // Turns on the inherited display flags so that records with a FechaDeBaja, and the
            // NumeroFicha column, can be shown and selected.
            MostrarChecksBaja = true;
            MostrarCheckTrabajadoresBaja = true;
            VisualizarEmpresasConFechaDeBaja = true;
            VisualizarTrabajadoresConFechaDeBaja = true;
            MostrarNumeroFicha = true;
        }

        private INominasService NominasService { get; set; }

        private IWindowManager WindowManager { get; set; }

        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        /// <summary>
        /// Holds the full path of every file that goes into the zip. ImprimirRecibos creates a new
        /// list on each run, and CrearRecibos appends to it, so CrearRecibos must only run after
        /// that list exists.
        /// </summary>
        private IList<string> PathsPDFs { get; set; }

        public bool IncluirNomina
        {
            get
            {
                return this.incluirNomina;
            }

            set
            {
                // The equality check keeps unchanged values from raising PropertyChanged or
                // clearing the dependent flags again.
                if (value != this.incluirNomina)
                {
                    this.incluirNomina = value;
                    this.NotifyOfPropertyChange(() => this.IncluirNomina);
                    // Without a nomina receipt there is nothing to hold atrasos or bonus amounts.
                    // Both flags are therefore cleared through their properties, so the view is
                    // notified of each change.
                    if (!this.incluirNomina)
                    {
                        this.IncluirAtrasosEnReciboNomina = false;
                        this.IncluirBonusEnReciboNomina = false;
                    }
                }
            }
        }

        public bool IncluirPagaExtra
        {
            get
            {
                return this.incluirPagaExtra;
            }

            set
            {
                if (value != this.incluirPagaExtra)
                {
                    this.incluirPagaExtra = value;
                    this.NotifyOfPropertyChange(() => this.IncluirPagaExtra);
                }
            }
        }

        public bool IncluirFiniquito
        {
            get
            {
                return this.incluirFiniquito;
            }

            set
            {
                if (value != this.incluirFiniquito)
                {
                    this.incluirFiniquito = value;
                    this.NotifyOfPropertyChange(() => this.IncluirFiniquito);
                }
            }
        }

        public bool IncluirAtrasos
        {
            get
            {
                return this.incluirAtrasos;
            }

            set
            {
                if (value != this.incluirAtrasos)
                {
                    this.incluirAtrasos = value;
                    this.NotifyOfPropertyChange(() => this.IncluirAtrasos);
                    if (!IncluirAtrasos)
                    {
                        this.incluirAtrasosEnReciboNomina = false;
                    }
                }
            }
        }

        public bool IncluirBonus
        {
            get
            {
                return this.incluirBonus;
            }

            set
            {
                if (value != this.incluirBonus)
                {
                    this.incluirBonus = value;
                    this.NotifyOfPropertyChange(() => this.IncluirBonus);
                    if (!IncluirBonus)
                    {
                        this.IncluirBonusEnReciboNomina = true;
                    }
                }
            }
        }

        public bool IncluirAtrasosEnReciboNomina
        {
            get
            {
                return this.incluirAtrasosEnReciboNomina;
            }

            set
            {
                if (value != this.incluirAtrasosEnReciboNomina)
                {
                    this.incluirAtrasosEnReciboNomina = value;
                    this.NotifyOfPropertyChange(() => this.IncluirAtrasosEnReciboNomina);
                }
            }
        }

        public bool IncluirBonusEnReciboNomina
        {
            get
            {
                return this.incluirBonusEnReciboNomina;
            }

            set
            {
                if (value != this.incluirBonusEnReciboNomina)
                {
                    this.incluirBonusEnReciboNomina = value;
                    this.NotifyOfPropertyChange(() => this.IncluirBonusEnReciboNomina);
                }
            }
        }

        /// <summary>
        /// Receipts are generated only when validation passes. A failed Validate has already shown
        /// its own message.
        /// </summary>
        public override void Save()
        {
            if (Validate())
            {
                ImprimirRecibos();
            }
        }

        public override bool Validate()
        {
            // The base filter validation runs first. The checkbox warning is shown only when that
            // validation passes, so the user never sees two messages at once.
            var result = base.Validate();
            if (result && !HayAlgunCheck())
            {
                result = false;
                DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, Resources.Labels.DebeMarcarAlgunCheck, MessageBoxImage.Warning);
            }

            return result;
        }

        public bool HayAlgunCheck()
        {
            // The two EnReciboNomina flags are not counted. They only change where amounts are
            // printed and produce no receipt of their own.
            return IncluirNomina || IncluirPagaExtra || IncluirFiniquito || IncluirAtrasos || IncluirBonus;
        }

        /// <summary>
        /// Asks for the destination zip, builds every receipt for the filtered selection in a
        /// background task, and then compresses the PDFs together with the index file. It stops
        /// early if the dialog yields no path, and it writes no zip when no PDF was produced.
        /// </summary>
        public void ImprimirRecibos()
        {
            string rutaDestino = "";
            string lineasHR = "";

            PathsPDFs = new List<string>();

            var saveFileDialog1 = new SaveFileDialog();
            // The default folder goes up from the roaming application data folder. The first step
            // goes from ...\AppData\Roaming to ...\AppData. When the OS major version is 6 or
            // higher, a second step reaches the user profile folder.
            var folder = System.IO.Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;
            if (Environment.OSVersion.Version.Major >= 6)
            {
                folder = System.IO.Directory.GetParent(folder).ToString();
            }

            // The suggested name is today's date in yyyyMMdd followed by _Nominas, with a .zip
            // extension.
            saveFileDialog1.FileName = DateTime.Now.ToString("yyyyMMdd") + "_Nominas";
            saveFileDialog1.DefaultExt = ".zip";
            saveFileDialog1.Filter = "Archivo comprimido (*.zip)|*.zip";
            saveFileDialog1.InitialDirectory = folder;

            DialogResult result = DialogResult.Cancel;
            // Dispatcher.Invoke shows the dialog synchronously on the UI thread, so result holds
            // the user's choice before the check below reads it.
            System.Windows.Application.Current.Dispatcher.Invoke(() => result = saveFileDialog1.ShowDialog());
            // The destination is taken only for an OK or Yes result. Otherwise rutaDestino stays
            // an empty string, and nothing is generated.
            if (saveFileDialog1.FileName != "")
            {
                if (result == DialogResult.OK || result == DialogResult.Yes)
                {
                    rutaDestino = saveFileDialog1.FileName;
                }
            }
            if (rutaDestino == "")
            {
                return;
            }

            RunBackgroundTaskWithLoading(() =>
            {
                // The time of day is dropped from PeriodoInicial. Each pass then moves periodo
                // forward by one month, keeping the same day, while it is still earlier than the
                // end of PeriodoFinal's month.
                var periodo = new DateTime(PeriodoInicial.Year, PeriodoInicial.Month, PeriodoInicial.Day);
                while (PeriodoFinal.Value.EndOfMonth() > periodo)
                {
                    foreach (var empresaLaboral in Empresas.Where(x => x.IsSelected))
                    {
                        foreach (var centro in empresaLaboral.Centros.Where(x => x.IsSelected))
                        {
                            // Centres with no selected worker are skipped, so no service calls or
                            // empty index lines are made for them.
                            if (Trabajadores.Any(x => x.IsSelected && x.IdCentro == centro.Id))
                            {
                                if (this.IncluirNomina)
                                {
                                    // The integer passed to CrearRecibos chooses the receipt kind:
                                    // 0 nomina, 1 paga extra, 2 finiquito, 3 atraso, 4 bonus. The
                                    // string is written unchanged as HRZ_MODEL in the index lines.
                                    lineasHR += CrearRecibos(rutaDestino, periodo, empresaLaboral, centro, 0, "UIM01");
                                }

                                if (this.IncluirPagaExtra)
                                {
                                    lineasHR += CrearRecibos(rutaDestino, periodo, empresaLaboral, centro, 1, "UIM02");
                                }

                                if (this.IncluirFiniquito)
                                {
                                    lineasHR += CrearRecibos(rutaDestino, periodo, empresaLaboral, centro, 2, "UIM99");
                                }

                                // Separate atraso files are made only when the atrasos are not
                                // already being printed inside the nomina receipt. The bonus check
                                // below follows the same rule.
                                if (this.IncluirAtrasos && !this.IncluirAtrasosEnReciboNomina)
                                {
                                    lineasHR += CrearRecibos(rutaDestino, periodo, empresaLaboral, centro, 3, "UIM03" );
                                }

                                if (this.IncluirBonus && !this.IncluirBonusEnReciboNomina)
                                {
                                    lineasHR += CrearRecibos(rutaDestino, periodo, empresaLaboral, centro, 4, "UIM04" );
                                }
                            }
                        }
                    }

                    periodo = periodo.AddMonths(1);
                }
            }, DevExpress.Xpf.Core.SplashScreenLock.LoadingContent);

            // An empty PathsPDFs means no receipt had data, so no index file, zip or success
            // message is produced.
            if (PathsPDFs.Count > 0)
            {
                var nombreHR = "attribute_file.znf";
                var rutaHR = Path.Combine(Path.GetTempPath(), nombreHR);
                // Any index file left in the temp folder by an earlier run is deleted first, so
                // the zip only holds this run's lines.
                if (File.Exists(rutaHR))
                {
                    File.Delete(rutaHR);
                }
                FileHelper.WriteAllLines(rutaHR, lineasHR);
                // The index file is added to the list last and is compressed along with the PDFs
                // into the path the user chose.
                PathsPDFs.Add(rutaHR);

                FileHelper.Compress(rutaDestino, PathsPDFs);
                DisplayMessagesHelper.ShowMessageBox(
                    Resources.Labels.Sueldos,
                    string.Format(Resources.Labels.GeneradoFicheroEn, rutaDestino));
            }
        }

        /// <summary>
        /// Builds the PDFs of one receipt kind for one company and centre, and returns their index
        /// lines, each ending in a new line. Kinds 0 and 1 come from ListadoService, one PDF per
        /// returned NominaDto. Kinds 2 to 4 come from NominasService, one PDF per selected worker
        /// of the centre. Files are written to the temp folder and their paths are added to
        /// PathsPDFs.
        /// </summary>
        private string CrearRecibos(string rutaDestino, DateTime periodo, EmpresaLaboralListadoDto empresaLaboral, CentroListadoDto centro, int tipoRecibo, string UIM)
        {
            string lineasHR = "";
            IList<NominaDto> sueldos = null;
            if (tipoRecibo == 0 || tipoRecibo == 1)
            {
                // Only workers that are selected and belong to both this company and this centre
                // are sent to the receipt query.
                var trabajadores = this.Trabajadores.Where(x => x.IdEmpresaLaboral == empresaLaboral.Id && x.IdCentro == centro.Id && x.IsSelected).ToList();
                // For a nomina (kind 0) the atrasos and bonus are included in the receipt when
                // both of their flags are true. In every other case they are shown summed
                // separately at the end.
                sueldos = ListadoService.GetReciboNominaDtoFromSueldos(trabajadores, PeriodoInicial, PeriodoFinal.Value, tipoRecibo == 0 ? TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_Nomina : TipoCalculoIncluido2Enum.TipoCalculoIncluido2Enum_PagaExtra, TipoSecuencia2Enum.TipoSecuencia2Enum_CodigoTrabajador, 0, 1, false,
                   this.IncluirAtrasos && this.IncluirAtrasosEnReciboNomina &&
                   tipoRecibo == 0 ?
                   TipoImpresionAtrasosEnum.IncluirEnReciboNomina : TipoImpresionAtrasosEnum.MostrarSumadoAlFinalSeparado
                    , null, string.Empty, this.IncluirBonus &&
                    this.IncluirBonusEnReciboNomina &&
                    tipoRecibo == 0 ?
                    TipoImpresionBonusEnum.IncluirEnReciboNomina : TipoImpresionBonusEnum.MostrarSumadoAlFinalSeparado, null);
                // With no salary data the method returns an empty string, adding nothing to the
                // index and no path to PathsPDFs.
                if (sueldos == null || sueldos.Count == 0)
                {
                    return string.Empty;
                }

                foreach (var sueldo in sueldos)
                {
                    var tipo = (tipoRecibo == 0 ? "Nomina" : "Paga");
                    var codigoHR = ListadoService.GetCodigoHR(sueldo.CodigoEmpresa, sueldo.CodigoCentroTrabajo);
                    // The file name is upper-cased. With IdTrabajador 12, NumeroFicha 3 and Id 45,
                    // a nomina gives 12_3-<NIF>-<MMyyyy>_NOMINA45.PDF.
                    var nombreHR = (sueldo.IdTrabajador.ToString() + "_" + sueldo.NumeroFicha.ToString() + "-" + sueldo.NifNieTrabajador + "-" + sueldo.FechaInicio.ToString("MMyyyy") + "_" + tipo + sueldo.Id.ToString() + ".pdf").ToUpper();
                    // The company code from GetCodigoHR is left-padded with zeros to six
                    // characters, so 123 becomes 000123. Month and day are padded to two digits,
                    // and the whole line is upper-cased, names included.
                    lineasHR += string.Format("FILENAME={0};HRZ_MODEL={1};IDCOMPANY={2};COFISCD={3};ANNO={4};MONTH={5};DAY={6};NAME={7};SURNAME={8};", nombreHR, UIM,
                        codigoHR.Safe().PadLeft(6, '0'), sueldo.NifNieTrabajador, sueldo.FechaInicio.Year, sueldo.FechaInicio.Month.ToString().PadLeft(2, '0'), sueldo.FechaInicio.Day.ToString().PadLeft(2, '0'),
                        sueldo.NombreTrabajador, sueldo.Apellido + (!string.IsNullOrEmpty(sueldo.SegundoApellido) ? (" " + sueldo.SegundoApellido) : string.Empty)).ToUpper();
                    lineasHR += Environment.NewLine;

                    var ruta = Path.Combine(Path.GetTempPath(), nombreHR);
                    if (File.Exists(ruta))
                    {
                        File.Delete(ruta);
                    }

                    var listado = new List<NominaDto>();
                    listado.Add(sueldo);

                    // Each salary record gets its own PDF. The receipt report is built from a
                    // one-item list, and its pages are appended to a fresh ReportBase document,
                    // which is then exported.
                    var reporte = new ReportBase();
                    reporte.CreateDocument();

                    var report = GetReciboFromSueldos(listado);
                    report.CreateDocument();

                    reporte.Pages.AddRange(report.Pages);

                    reporte.ExportToPdf(ruta);
                    PathsPDFs.Add(ruta);
                }
            }

            if (tipoRecibo == 2 || tipoRecibo == 3 || tipoRecibo == 4)
            {
                // Kinds 2 to 4 produce one receipt per selected worker of this centre, queried for
                // each worker separately.
                foreach (var trabajador in this.Trabajadores.Where(x => x.IsSelected && x.IdCentro == centro.Id))
                {
                    // The default suffix _Bonus.pdf is the one kept for kind 4, since the switch
                    // only replaces it for kinds 2 and 3.
                    string tipoCalculo = "_Bonus.pdf";
                    switch (tipoRecibo)
                    {
                        case 2:
                            tipoCalculo = "_Finiquito.pdf";
                            break;
                        case 3:
                            tipoCalculo = "_Atraso.pdf";
                            break;
                    }

                    // Built like the kind 0 and 1 names, but from the worker's own Id, NumeroFicha
                    // and NifCif and the start of periodo's month. There is no record Id, so the
                    // kind suffix ends the name.
                    var nombreHR = (trabajador.Id.ToString() + "_" + trabajador.NumeroFicha.ToString() + "-" +
                        trabajador.NifCif + "-" + periodo.StartOfMonth().ToString("MMyyyy") + tipoCalculo).ToUpper();

                    IList<NominaDto> recibo = null;
                    if (tipoRecibo == 2)
                    {
                        recibo = this.NominasService.GetSueldosFicheroDeFiniquito(trabajador, this.PeriodoInicial.StartOfMonth(), this.PeriodoInicial.EndOfMonth());
                    }
                    else if (tipoRecibo == 3)
                    {
                        recibo = this.NominasService.GetSueldosFicheroDeAtraso(trabajador, this.PeriodoInicial.StartOfMonth(), this.PeriodoInicial.EndOfMonth(), true);
                    }
                    else if (tipoRecibo == 4)
                    {
                        recibo = this.NominasService.GetSueldosFicheroDeBonus(trabajador, this.PeriodoInicial.StartOfMonth(), this.PeriodoInicial.EndOfMonth(), true);
                    }

                    var nombreCompletoFichero = string.Empty;
                    // A PDF is exported only when the service returned at least one record.
                    // Otherwise nombreCompletoFichero stays empty, and the check below adds no
                    // index line and no path for this worker.
                    if (recibo != null && recibo.Count > 0)
                    {
                        nombreCompletoFichero = Path.Combine(Path.GetTempPath(), nombreHR);
                        if (File.Exists(nombreCompletoFichero))
                        {
                            File.Delete(nombreCompletoFichero);
                        }

                        var reciboHelper = new ReciboNominaHelper();
                        reciboHelper.ExportPdf(nombreCompletoFichero, recibo, false, CultureCode);
                    }

                    if (!string.IsNullOrEmpty(nombreCompletoFichero))
                    {
                        // Unlike kinds 0 and 1, IDCOMPANY here is the company's CodigoEmpresa
                        // padded to six digits, and the date fields are the first day of periodo's
                        // month.
                        lineasHR += string.Format("FILENAME={0};HRZ_MODEL={1};IDCOMPANY={2};COFISCD={3};ANNO={4};MONTH={5};DAY={6};NAME={7};SURNAME={8};", nombreHR, UIM,
                            empresaLaboral.CodigoEmpresa.Safe().PadLeft(6, '0'), trabajador.NifCif, periodo.StartOfMonth().Year, periodo.StartOfMonth().Month.ToString().PadLeft(2, '0'), periodo.StartOfMonth().Day.ToString().PadLeft(2, '0'),
                        trabajador.NombreTrabajador, trabajador.Apellido + (!string.IsNullOrEmpty(trabajador.SegundoApellido) ? (" " + trabajador.SegundoApellido) : string.Empty)).ToUpper();
                        lineasHR += Environment.NewLine;

                        PathsPDFs.Add(nombreCompletoFichero);
                    }
                }
            }

            return lineasHR;
        }

        /// <summary>
        /// Picks the receipt report template from the TipoReciboNomina of the first record, and
        /// sets the language from the company, centre and worker that match that record. The whole
        /// list becomes the report's data source.
        /// </summary>
        private ReportBase GetReciboFromSueldos(IList<NominaDto> sueldos)
        {
            ReportBase report;

            // The three languages are looked up by the first record's company, centre and worker
            // codes in the grids the user filtered, and are passed to GetCultureCodeReport to get
            // the report culture.
            var cultureCode = ResourceProviderFactory.GetCultureCodeReport(
                                Empresas.FirstOrDefault(e => e.CodigoEmpresa == sueldos[0].CodigoEmpresa).Idioma,
                                Empresas.FirstOrDefault(e => e.CodigoEmpresa == sueldos[0].CodigoEmpresa).Centros.FirstOrDefault(c => c.CodigoCentro == sueldos[0].CodigoCentroTrabajo).Idioma,
                                Trabajadores.FirstOrDefault(t => t.CodigoTrabajador == sueldos[0].CodigoTrabajador).Idioma);

            if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboEstandar)
            {
                // Templates are resolved by registration name from the Unity container, and the
                // culture is passed in as the constructor parameter cultureCode.
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNomina", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboConfidencial)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaConfidencial", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboOficial2)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2", new ParameterOverride("cultureCode", cultureCode.Safe()));
                // Only the Oficial2 template has its LiquidoVisibility report parameter set, and
                // it is set to false.
                report.Parameters["LiquidoVisibility"].Value = "false";
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboOficial3)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial3", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboEuskeraCastellano)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaEuskera", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else if (sueldos == null || sueldos.Count == 0 || sueldos[0].TipoReciboNomina == TipoReciboNominaEnum.ReciboOficialJaltaTo)
            {
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial2JaltaTo", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }
            else
            {
                // Any receipt type not matched above falls back to the ReciboNominaOficial
                // template.
                report = ContainerBootstrapper.Container.Resolve<ReportBase>("ReciboNominaOficial", new ParameterOverride("cultureCode", cultureCode.Safe()));
            }

            report.DataSource = sueldos;
            return report;
        }
    }
}
