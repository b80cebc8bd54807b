/*
 * Backs the pension plan listing screen. The user picks companies, centres, workers, a period
 * range, which pay sources to include, a sort sequence and grouping options, and the view model
 * turns these choices into calls to IPlanPensionService.GetListadoPlanPension. GetReportDataSource
 * and its per-company overload collect the ticked centres and the ticked workers, sorted by
 * SelectedTipoSecuencia, and return the service result as report data. ExportData walks each
 * ticked company, writes one PDF per ticked centre to the temp folder, adds a company-wide PDF
 * when more than one centre file was written, and reports all collected errors at the end. When
 * AgruparFichas is on, the worker list treats entries that share an IdFichaReferida as one entry
 * and merges their referred record ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;
using DevExpress.Xpf.Core;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoListadoPlanPension")]
    public class ListadoPlanPensionViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IListadoPlanPensionViewModel
    {
        #region Fields
        /// <summary>
        /// When true, the service is asked to print totals only. The flag is passed straight
        /// through in every GetListadoPlanPension call.
        /// </summary>
        private bool imprimirSoloTotales;

        /// <summary>
        /// Payroll is the only source included by default. Every other Incluir flag starts false,
        /// so a fresh screen lists nomina amounts unless the user ticks more.
        /// </summary>
        private bool incluirNomina = true;
        private bool incluirFiniquito;
        private bool incluirAtrasoDevengado;
        private bool incluirAtrasoCalculado;
        private bool incluirBonusDevengado;
        private bool incluirBonusCalculado;
        private bool agruparEntidadGestora;
        private bool agruparFichas;

        /// <summary>
        /// Starts at the enum's default value. This value picks both the worker sort in
        /// OrdenarTrabajadores and the sequence argument sent to the service.
        /// </summary>
        private TipoSecuencia1Enum selectedTipoSecuencia;
        #endregion

        #region Properties

        /// <summary>
        /// Set once in the constructor. The four GetListadoPlanPension calls in this class pass the
        /// same fifteen arguments in the same order, so a change to the filter set must be made in
        /// each of them.
        /// </summary>
        private IPlanPensionService PlanPensionService { get; set; }
        private IWindowManager WindowManager { get; set; }
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        /// <summary>
        /// Each option setter below stores the value and raises PropertyChanged only when the value
        /// differs, so binding the same value again causes no notification.
        /// </summary>
        public bool ImprimirSoloTotales
        {
            get
            {
                return imprimirSoloTotales;
            }
            set
            {
                if (value != imprimirSoloTotales)
                {
                    imprimirSoloTotales = value;
                    NotifyOfPropertyChange(() => ImprimirSoloTotales);
                }
            }
        }

        public bool IncluirNomina
        {
            get
            {
                return incluirNomina;
            }
            set
            {
                if (value != incluirNomina)
                {
                    incluirNomina = value;
                    NotifyOfPropertyChange(() => IncluirNomina);
                }
            }
        }

        public bool IncluirFiniquito
        {
            get
            {
                return incluirFiniquito;
            }
            set
            {
                if (value != incluirFiniquito)
                {
                    incluirFiniquito = value;
                    NotifyOfPropertyChange(() => IncluirFiniquito);
                }
            }
        }

        public bool IncluirAtrasoDevengado
        {
            get
            {
                return incluirAtrasoDevengado;
            }
            set
            {
                if (value != incluirAtrasoDevengado)
                {
                    incluirAtrasoDevengado = value;
                    NotifyOfPropertyChange(() => IncluirAtrasoDevengado);
                }
            }
        }

        public bool IncluirAtrasoCalculado
        {
            get
            {
                return incluirAtrasoCalculado;
            }
            set
            {
                if (value != incluirAtrasoCalculado)
                {
                    incluirAtrasoCalculado = value;
                    NotifyOfPropertyChange(() => IncluirAtrasoCalculado);
                }
            }
        }

        public bool IncluirBonusDevengado
        {
            get
            {
                return incluirBonusDevengado;
            }
            set
            {
                if (value != incluirBonusDevengado)
                {
                    incluirBonusDevengado = value;
                    NotifyOfPropertyChange(() => IncluirBonusDevengado);
                }
            }
        }

        public bool IncluirBonusCalculado
        {
            get
            {
                return incluirBonusCalculado;
            }
            set
            {
                if (value != incluirBonusCalculado)
                {
                    incluirBonusCalculado = value;
                    NotifyOfPropertyChange(() => IncluirBonusCalculado);
                }
            }
        }

        public bool AgruparEntidadGestora
        {
            get
            {
                return agruparEntidadGestora;
            }
            set
            {
                if (value != agruparEntidadGestora)
                {
                    agruparEntidadGestora = value;
                    NotifyOfPropertyChange(() => AgruparEntidadGestora);
                }
            }
        }

        /// <summary>
        /// Unlike the other flags, this setter also refreshes the worker list. ContainTrabajador
        /// and SetFichas below branch on this flag, so the list must be rebuilt after a change.
        /// </summary>
        public bool AgruparFichas
        {
            get
            {
                return agruparFichas;
            }
            set
            {
                if (value != agruparFichas)
                {
                    agruparFichas = value;
                    NotifyOfPropertyChange(() => AgruparFichas);
                    UpdateTrabajadores();
                }
            }
        }

        /// <summary>
        /// Changing the sequence does not re-sort anything here. The order is applied only when
        /// report data or an export is built.
        /// </summary>
        public TipoSecuencia1Enum SelectedTipoSecuencia
        {
            get
            {
                return selectedTipoSecuencia;
            }
            set
            {
                if (value != selectedTipoSecuencia)
                {
                    selectedTipoSecuencia = value;
                    NotifyOfPropertyChange(() => SelectedTipoSecuencia);
                }
            }
        }

        /// <summary>
        /// Builds a new translated dictionary on every read, keyed by each TipoSecuencia1Enum
        /// value.
        /// </summary>
        public Dictionary<TipoSecuencia1Enum, string> TiposSecuencia
        {
            get { return EnumExtensions.GetTranslatedValues<TipoSecuencia1Enum>(); }
        }

        /// <summary>
        /// Narrows the mail delivery choices for this listing to two options, a main PDF and a PDF
        /// per person, each labelled with its translated text. A new dictionary is built on each
        /// read.
        /// </summary>
        public override Dictionary<TipoEnvioMailEnum, string> TiposEnvioMail
        {
            get { return new Dictionary<TipoEnvioMailEnum, string>() { { TipoEnvioMailEnum.PdfPrincipal, TipoEnvioMailEnum.PdfPrincipal.GetTranslatedValue() }, { TipoEnvioMailEnum.PdfPorPersona, TipoEnvioMailEnum.PdfPorPersona.GetTranslatedValue() } }; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// WindowManager and the authentication provider are stored as given. The three shared
        /// services go to the base constructor, which runs before any line of this body.
        /// </summary>
        public ListadoPlanPensionViewModel(IWindowManager windowManager, IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, IAsesorDeskService asesorDeskService, IListadoService listadoService, IPreferenciaService preferenciaService, IPlanPensionService planPensionService) :
          base(listadoService, preferenciaService, asesorDeskService)
        {
            WindowManager = windowManager;
            PlanPensionService = planPensionService;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            // InitializeChild is called from the constructor and runs the base initialisation
            // directly, because the Initialize override below is deliberately empty.
            InitializeChild();
            // These flags are set after InitializeChild, so they hold once the base initialisation
            // has finished. MostrarChecksBaja and MostrarCheckTrabajadoresBaja are set again here
            // after InitializeChild already set them.
            MostrarCheckEmpresasBaja = true;
            MostrarChecksBaja = true;
            MostrarCheckTrabajadoresBaja = true;
        }
        #endregion

        #region Methods

        protected override void Initialize()
        {
            // Se carga en el init de los padres para respetar el orden de carga
        }

        /// <summary>
        /// Runs the base initialisation and names the report. The order matters: the AsesorDesk and
        /// baja flags are assigned before base.Initialize() runs, and the report name and title are
        /// set after it.
        /// </summary>
        protected override void InitializeChild()
        {
            // Writes the backing field directly, so no property change notification is raised for
            // it.
            mostrarEmpresasAsesorDesk = true;

            MostrarChecksBaja = true;
            MostrarCheckTrabajadoresBaja = true;

            base.Initialize();
            // CreateReport in ExportDataRun uses ReportName, so this name also determines the
            // report template used for the exported PDFs.
            SetReportName("PlanPensionReport");
            Tittle = "Listado plan pensión";
        }

        /// <summary>
        /// The getter defers to the base. The setter writes the base field itself and adds a
        /// refresh of the workers and the labels.
        /// </summary>
        public override bool VisualizarTrabajadoresConFechaDeBaja
        {
            get
            {
                return base.VisualizarTrabajadoresConFechaDeBaja;
            }

            // There is no equality check here, so assigning the same value still notifies,
            // rebuilds the worker list and refreshes the labels.
            set
            {
                visualizarTrabajadoresConFechaDeBaja = value;
                NotifyOfPropertyChange(() => VisualizarTrabajadoresConFechaDeBaja);
                UpdateTrabajadores();
                ActualizarEtiquetas();
            }
        }

        /// <summary>
        /// Builds the data for the on-screen report. It returns null when the final period is
        /// missing, when Validate() fails, or when the service returns no rows. Otherwise it
        /// returns the service's list.
        /// </summary>
        public override object GetReportDataSource()
        {
            // Flattens the centres of every company and keeps only the ticked ones, whatever the
            // company's own IsSelected flag is. The export path, by contrast, first requires the
            // company to be ticked.
            var empresasSeleccionadas = Empresas.SelectMany(x => x.Centros).Where(x => x.IsSelected).ToList();
            // Workers are filtered to the ticked ones and sorted by the chosen sequence before the
            // call, so the service receives them already ordered.
            var trabajadoresSeleccionados = OrdenarTrabajadores(Trabajadores.Where(w => w.IsSelected).ToList());
            // PeriodoInicial is used as a plain date, while PeriodoFinal is nullable. A missing
            // end period stops the listing before Validate() or the service is reached.
            if (!PeriodoFinal.HasValue)
            {
                DisplayMessagesHelper.ShowConfirmationBox("", "Debe indicar un periodo final");
                return null;
            }

            if (Validate())
            {
                // The final null argument is passed in every call to GetListadoPlanPension in this
                // class. agruparEntidadGestora is read from the field rather than the property,
                // which holds the same value.
                var result = PlanPensionService.GetListadoPlanPension(PeriodoInicial, PeriodoFinal.Value,
                    empresasSeleccionadas, trabajadoresSeleccionados, SelectedTipoSecuencia, ImprimirSoloTotales, IncluirNomina,
                    IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, IncluirBonusDevengado, IncluirBonusCalculado, agruparEntidadGestora,
                    AgruparFichas, null);
                // An empty result is turned into null, so the caller gets the same value for "no
                // rows" as for a failed check.
                return result.Count > 0 ? result : null;
            }

            return null;
        }

        /// <summary>
        /// Supplies the single report parameter PlanOEntidad. Its caption switches between the
        /// managing-entity label and the plan label, depending on how the rows are grouped.
        /// </summary>
        public override Dictionary<string, object> GetReportParameters()
        {
            var reportParameters = new Dictionary<string, object>();
            if (AgruparEntidadGestora)
            {
                reportParameters.Add("PlanOEntidad", "Entidad gestora:");
            }
            else
            {
                reportParameters.Add("PlanOEntidad", "Plan pensión");
            }

            return reportParameters;
        }

        /// <summary>
        /// Runs the export behind a full-screen loading lock, so the user cannot interact with the
        /// screen while the PDFs are written.
        /// </summary>
        public void ExportData()
        {
            RunWithLoading(() => ExportDataRun(), SplashScreenLock.Full);
        }

        /// <summary>
        /// Checks that at least one centre is ticked and that an end period is set, then exports
        /// the PDFs. A failure in any single report adds its exception message to errores and moves
        /// on to the next centre, so one bad centre does not stop the rest.
        /// </summary>
        private void ExportDataRun()
        {
            // Counts ticked centres across every company. An Empresas list that is null or has no
            // ticked centre shows the centres error and exports nothing.
            if (Empresas == null || Empresas.SelectMany(x => x.Centros).Where(y => y.IsSelected).Count() == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, Resources.Labels.CentrosError,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            if (!PeriodoFinal.HasValue)
            {
                DisplayMessagesHelper.ShowConfirmationBox("", "Debe indicar un periodo final");
                return;
            }
            // Every PDF is written into the system temp folder. A file with the same name is
            // written to the same path on each export.
            string tempDirectory = Path.GetTempPath();
            ResultMessage message = new ResultMessage();
            string errores = "";
            // Companies are picked by their own IsSelected flag. Only the ticked centres inside
            // are then iterated, so each selected centre of a ticked company gets a file.
            foreach (var empresaLaboral in Empresas.Where(x => x.IsSelected))
            {
                // Workers are filtered by this company's Id, sorted once, and reused for each of
                // its centres and for the company-wide file. The centre-level calls therefore
                // receive the company's whole ticked worker set, not only the workers of that
                // centre.
                var trabajadoresSeleccionados = OrdenarTrabajadores(Trabajadores.Where(x => x.IsSelected && x.IdEmpresaLaboral == empresaLaboral.Id).ToList());
                var exportados = 0;
                // exportados counts only files actually written for this company. It starts at
                // zero again for each company, and a centre that throws or finds no temp folder is
                // not counted.
                foreach (var empresa in empresaLaboral.Centros.Where(x => x.IsSelected))
                {
                    try
                    {
                        // The service is called with a one-element centre list, so each PDF covers
                        // a single centre.
                        var result = PlanPensionService.GetListadoPlanPension(PeriodoInicial, PeriodoFinal.Value, new List<CentroListadoDto>() { empresa },
                              trabajadoresSeleccionados, SelectedTipoSecuencia, ImprimirSoloTotales, IncluirNomina,
                                                       IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, IncluirBonusDevengado, IncluirBonusCalculado,
                                                       agruparEntidadGestora, AgruparFichas, null);
                        // The empty last argument is passed the same way for the centre file and
                        // for the company file.
                        var planPensionReport = CreateReport(ReportName, GetReportParameters(), result, "");
                        // If the temp folder does not exist, the report is built but no file is
                        // written and nothing is counted.
                        if (Directory.Exists(tempDirectory))
                        {

                            // The name is built from the start year and month, the company
                            // NIF/CIF, the company code, the centre code and a fixed suffix.
                            // Months are not zero-padded. For example, start month 3, NifCif "X",
                            // company "01" and centre "02" give a name beginning with the year
                            // followed by "_3_X_01_02_PlanPension.pdf".
                            var path = PeriodoInicial.Year.ToString() + "_" + PeriodoInicial.Month.ToString() + "_" + empresaLaboral.NifCif + "_" + empresaLaboral.CodigoEmpresa + "_" + empresa.CodigoCentro + "_PlanPension.pdf";
                            // When the start and end periods fall in different months, the end
                            // year and month are inserted after the start ones. A range within a
                            // single month keeps the short name.
                            if (PeriodoFinal.HasValue && (PeriodoInicial.StartOfMonth() != PeriodoFinal.Value.StartOfMonth()))
                            {
                                path = PeriodoInicial.Year.ToString() + "_" + PeriodoInicial.Month.ToString() + "_" + PeriodoFinal.Value.Year.ToString() + "_" + PeriodoFinal.Value.Month.ToString()+ "_" + empresaLaboral.NifCif + "_" + empresaLaboral.CodigoEmpresa + "_" +  empresa.CodigoCentro + "_PlanPension.pdf";
                            }
                            var exportPath = Path.Combine(tempDirectory, path);
                            ExportPDF(planPensionReport, exportPath);
                            exportados++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Messages pile up one per line and are shown together after all companies
                        // have been processed.
                        errores += ex.Message + Environment.NewLine;
                    }
                }
                // The company-wide file is produced only when at least two centre files were
                // written. With a single centre, that centre's PDF alone covers the company.
                if (exportados > 1)
                {
                    try
                    {
                        // This call passes the company's whole Centros list, not only the ticked
                        // centres, together with the same worker list used for the centre files.
                        var resultEmpresa = PlanPensionService.GetListadoPlanPension(PeriodoInicial, PeriodoFinal.Value, empresaLaboral.Centros.ToList(),
                            trabajadoresSeleccionados, SelectedTipoSecuencia, ImprimirSoloTotales, IncluirNomina,
                            IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, IncluirBonusDevengado, IncluirBonusCalculado,
                            agruparEntidadGestora, AgruparFichas, null);
                        var planPensionReportEmpresa = CreateReport(ReportName, GetReportParameters(), resultEmpresa, "");

                        if (Directory.Exists(tempDirectory))
                        {

                            // Same naming scheme as the centre file, but the centre code is left
                            // out. This leaves a double underscore before the suffix, for example
                            // "_X_01__PlanPension.pdf".
                            var path = PeriodoInicial.Year.ToString() + "_" + PeriodoInicial.Month.ToString() + "_" + empresaLaboral.NifCif + "_" + empresaLaboral.CodigoEmpresa + "__PlanPension.pdf";
                            if (PeriodoFinal.HasValue && (PeriodoInicial.StartOfMonth() != PeriodoFinal.Value.StartOfMonth()))
                            {
                                path = PeriodoInicial.Year.ToString() + "_" + PeriodoInicial.Month.ToString() + "_" + PeriodoFinal.Value.Year.ToString() + "_" + PeriodoFinal.Value.Month.ToString() + "_" + empresaLaboral.NifCif + "_" + empresaLaboral.CodigoEmpresa + "__PlanPension.pdf";
                            }
                            var exportPathEmpresa = Path.Combine(tempDirectory, path);
                            ExportPDF(planPensionReportEmpresa, exportPathEmpresa);
                        }
                    }
                    catch (Exception ex)
                    {
                        errores += ex.Message + Environment.NewLine;
                    }
                }
            }
            // Any collected error replaces the success notification, so a partial export is
            // reported only through the error box, even though the files that succeeded were still
            // written.
            if (errores.Length > 0)
                DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, errores,
                    System.Windows.MessageBoxImage.Exclamation);
            else
                DisplayMessagesHelper.ShowNotificationCustom(Resources.Labels.AsesorDesk, message.BuildMessage(),
                      message.HasErrors());
        }


        /// <summary>
        /// Every sequence sorts by company code and then centre code with CustomSort, followed by
        /// its own keys. EmpresaCentroCodigo adds the worker code. The NIF sequence and
        /// AltaSeguridadSocialNIF add the NIF/CIF. NifPasaporte adds the worker code and then the
        /// NIF. ApellidosNombre adds first surname, second surname and name. EmpresaCentroNAF adds
        /// the NAF and then the names. Any other value falls back to the worker name only.
        /// </summary>
        private IList<TrabajadorListadoDto> OrdenarTrabajadores(IList<TrabajadorListadoDto> listaTrabajadores)
        {
            // Each branch replaces the list with a new sorted List, and the caller uses the
            // returned list. The argument passed in is not reordered.
            if (SelectedTipoSecuencia == TipoSecuencia1Enum.EmpresaCentroCodigo)
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                     .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                     .ThenBy(z => z.CodigoTrabajador, new CustomSort()).ToList();

            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.EmpresaCentroNIF || SelectedTipoSecuencia == TipoSecuencia1Enum.AltaSeguridadSocialNIF)
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                     .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                     .ThenBy(z => z.NifCif).ToList();
            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.NifPasaporte)
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                     .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                     .ThenBy(w => w.CodigoTrabajador, new CustomSort())
                                                     .ThenBy(z => z.NifCif).ToList();

            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.ApellidosNombre)
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                     .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                     .ThenBy(z => z.Apellido)
                                                     .ThenBy(a => a.SegundoApellido)
                                                     .ThenBy(b => b.NombreTrabajador).ToList();
            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.EmpresaCentroNAF)
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                     .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                     .ThenBy(d => d.NAF, new CustomSort())
                                                     .ThenBy(z => z.Apellido)
                                                     .ThenBy(a => a.SegundoApellido)
                                                     .ThenBy(b => b.NombreTrabajador).ToList();
            else
                listaTrabajadores = listaTrabajadores.OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                     .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                     .ThenBy(b => b.NombreTrabajador).ToList();

            return listaTrabajadores;
        }

        /// <summary>
        /// Builds the report data for one company, and optionally for one of its centres. It
        /// filters ticked workers by CodigoEmpresa and, when codigoCentro is not empty, by
        /// CodigoCentro, then sorts them inline.
        /// </summary>
        public override object GetReportDataSource(string codigoEmpresa, string codigoCentro = null, string codigoTrabajador = null)
        {
            // Each branch below sorts the same way as OrdenarTrabajadores for that sequence. The
            // exceptions are EmpresaCentroNAF, which has no branch of its own and falls to the
            // name-only ordering, and the company-only EmpresaCentroCodigo case, which sorts the
            // worker code without CustomSort.
            IList<TrabajadorListadoDto> trabajadoresSeleccionados;
            if (SelectedTipoSecuencia == TipoSecuencia1Enum.EmpresaCentroCodigo)
            {
                // An empty or null codigoCentro means "whole company", so workers of every centre
                // of that company are kept.
                if (!string.IsNullOrEmpty(codigoCentro))
                    trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa && w.CodigoCentro == codigoCentro).OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                 .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                 .ThenBy(z => z.CodigoTrabajador, new CustomSort()).ToList();
                else
                    trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa).OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                 .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                 .ThenBy(z => z.CodigoTrabajador).ToList();
            }

            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.EmpresaCentroNIF || SelectedTipoSecuencia == TipoSecuencia1Enum.AltaSeguridadSocialNIF)
            {
                if (!string.IsNullOrEmpty(codigoCentro))
                    trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa && w.CodigoCentro == codigoCentro).OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                       .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                       .ThenBy(z => z.NifCif).ToList();
                else
                    trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa).OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                 .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                 .ThenBy(z => z.NifCif).ToList();
            }
            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.NifPasaporte)
            {
                if (!string.IsNullOrEmpty(codigoCentro))
                    trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa && w.CodigoCentro == codigoCentro)
                                                            .OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                            .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                            .ThenBy(w => w.CodigoTrabajador, new CustomSort())
                                                            .ThenBy(z => z.NifCif).ToList();

                else
                    trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa).OrderBy(x => x.CodigoEmpresa, new CustomSort())
                            .ThenBy(y => y.CodigoCentro, new CustomSort())
                            .ThenBy(w => w.CodigoTrabajador, new CustomSort())
                            .ThenBy(z => z.NifCif).ToList();
            }
            else if (SelectedTipoSecuencia == TipoSecuencia1Enum.ApellidosNombre)
            {
                if (!string.IsNullOrEmpty(codigoCentro))
                    trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa && w.CodigoCentro == codigoCentro).OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                           .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                           .ThenBy(z => z.Apellido)
                                                           .ThenBy(a => a.SegundoApellido)
                                                           .ThenBy(b => b.NombreTrabajador).ToList();

                else
                    trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa).OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                        .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                        .ThenBy(z => z.Apellido)
                                                        .ThenBy(a => a.SegundoApellido)
                                                        .ThenBy(b => b.NombreTrabajador).ToList();
            }
            else if (!string.IsNullOrEmpty(codigoCentro))
                trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa && w.CodigoCentro == codigoCentro).OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                          .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                          .ThenBy(b => b.NombreTrabajador).ToList();

            else
                trabajadoresSeleccionados = Trabajadores.Where(w => w.IsSelected && w.CodigoEmpresa == codigoEmpresa).OrderBy(x => x.CodigoEmpresa, new CustomSort())
                                                      .ThenBy(y => y.CodigoCentro, new CustomSort())
                                                      .ThenBy(b => b.NombreTrabajador).ToList();

            // The end period is checked only after the workers have been filtered and sorted. A
            // missing value still returns null before the service is called.
            if (!PeriodoFinal.HasValue)
            {
                DisplayMessagesHelper.ShowConfirmationBox("", "Debe indicar un periodo final");
                return null;
            }

            // Workers are limited to the requested company, but the centre list is every ticked
            // centre of every company. Unlike the parameterless overload, there is no Validate()
            // call and no null for an empty result.
            var result = PlanPensionService.GetListadoPlanPension(PeriodoInicial, PeriodoFinal.Value,
                    Empresas.SelectMany(x => x.Centros).Where(y => y.IsSelected).ToList(),
                    trabajadoresSeleccionados, SelectedTipoSecuencia, ImprimirSoloTotales, IncluirNomina,
                    IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, IncluirBonusDevengado, IncluirBonusCalculado,
                    agruparEntidadGestora, AgruparFichas, null);
            return result;
        }

        /// <summary>
        /// With AgruparFichas on, a worker counts as already listed when any entry shares its
        /// IdFichaReferida. Several records referring to the same record therefore collapse into
        /// one list entry. Otherwise the base rule applies.
        /// </summary>
        protected override bool ContainTrabajador(ObservableCollection<TrabajadorListadoDto> trabajadores, TrabajadorListadoDto t)
        {
            if (AgruparFichas)
                return trabajadores.Any(tr => tr.IdFichaReferida == t.IdFichaReferida);

            return base.ContainTrabajador(trabajadores, t);
        }

        /// <summary>
        /// With AgruparFichas on, it merges the incoming worker's referred record ids into the
        /// existing list entry that has the same IdFichaReferida. It expects that entry to already
        /// be in Trabajadores.
        /// </summary>
        protected override void SetFichas(TrabajadorListadoDto t)
        {
            if (AgruparFichas)
            {
                // Only the first entry with a matching IdFichaReferida receives the ids. With
                // grouping on, ContainTrabajador keeps that entry unique.
                var trabajadorEnLista = Trabajadores.Where(tr => tr.IdFichaReferida == t.IdFichaReferida)
                    .FirstOrDefault();
                // The ids are appended first and de-duplicated afterwards. For example, an entry
                // holding [1, 2] that receives [2, 3] becomes [1, 2, 2, 3] and then [1, 2, 3].
                foreach (var id in t.IdsFichasReferidas)
                {
                    trabajadorEnLista.IdsFichasReferidas.Add(id);
                }
                // Distinct keeps first-seen order. Reassigning the property replaces the list
                // rather than trimming it in place.
                trabajadorEnLista.IdsFichasReferidas = trabajadorEnLista.IdsFichasReferidas.Distinct().ToList();
            }
            else
                base.SetFichas(t);
        }
        #endregion
    }
}
