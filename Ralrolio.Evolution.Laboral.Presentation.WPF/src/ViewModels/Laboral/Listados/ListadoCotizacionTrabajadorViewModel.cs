/*
 * Drives a screen that lists a worker's contribution records (cotizaciones) through a cascading
 * choice of empresa, centro, trabajador and ficha. Each selection setter clears everything below
 * it and loads the next level from the services, so selecting a ficha is what finally fetches the
 * rows from NominasService. Workers are found from a search box or a button, with a modal picker
 * when several match. Printing copies the current selections into report parameters and opens a
 * preview, while exporting writes the grid to an XLS stream handed to ExcelManager. Construction
 * loads the empresas and preselects the current user's one, and LoadByEditTrabajador replays the
 * same cascade from ids.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Modales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados;
using Ralrolio.Evolution.Reports;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    [AccessPermissionRestriction("AccesoHistoricoCotizacion")]
    public class ListadoCotizacionTrabajadorViewModel : DXDockingScreen, IListadoCotizacionTrabajadorViewModel
    {
        /// <summary>
        /// Services are assigned once in the constructor; EventAggregator is also handed to the
        /// worker picker dialog created during a search.
        /// </summary>
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { set; get; }
        public IEventAggregator EventAggregator { get; set; }
        private ITrabajadorService TrabajadorService { set; get; }
        private IEmpresaLaboralService EmpresaLaboralService { set; get; }
        public IEmpresaService EmpresaService { set; get; }
        private INominasService NominasService { set; get; }

        /// <summary>
        /// Backing fields for the cascade; setters below keep them consistent by clearing
        /// downstream fields whenever an upstream one changes.
        /// </summary>
        private EmpresaListDto selectedEmpresa;
        private CentroListDto selectedCentro;
        private TrabajadorListDto selectedTrabajador;
        private string nombreTrabajador;
        private FichaListDto selectedFicha;
        private IList<EmpresaListDto> empresas;
        private IList<CentroListDto> centros;
        private ObservableCollection<FichaListDto> fichas;
        private ObservableCollection<CotizacionTrabajadorListadoDto> cotizaciones;

        public ListadoCotizacionTrabajadorViewModel(ILayoutService layoutService,
                                    IEventAggregator eventAggregator,
                                    IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
                                    ITrabajadorService trabajadorService,
                                    INominasService nominasService,
                                    IEmpresaLaboralService empresaLaboralService,
                                    IEmpresaService empresaService)
        {
            EventAggregator = eventAggregator;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            EmpresaLaboralService = empresaLaboralService;
            TrabajadorService = trabajadorService;
            NominasService = nominasService;
            EmpresaService = empresaService;

            // Runs last because Initialize calls EmpresaLaboralService and, through the
            // SelectedEmpresa setter, LoadCentros, both of which need the services assigned above.
            Initialize();
        }

        /// <summary>
        /// Selección de la empresa
        /// </summary>
        public EmpresaListDto SelectedEmpresa
        {
            get { return selectedEmpresa; }
            set
            {
                // Reference comparison: assigning the same instance again is a no-op, so no reload
                // or clearing happens.
                if (value == selectedEmpresa)
                    return;

                selectedEmpresa = value;
                NotifyOfPropertyChange("SelectedEmpresa");

                // Centros must be nulled before LoadCentros, which only loads when Centros is
                // null; otherwise the previous empresa's centros would stay.
                Centros = null;
                SelectedCentro = null;

                // Cleared explicitly as well, because if SelectedCentro was already null its
                // setter returns early and would not clear these.
                SelectedTrabajador = null;
                Fichas = null;
                SelectedFicha = null;
                Cotizaciones = null;

                if (value != null)
                {
                    LoadCentros();

                    // After LoadCentros, Centros is either the ordered list or an empty list when
                    // the empresa has no laboral data; the main centro is preselected, and if none
                    // is flagged FirstOrDefault leaves no centro, so searches then span every
                    // centro.
                    if ((Centros != null) && (Centros.Count > 0))
                    {
                        SelectedCentro = Centros.Where(item => item.IsMainCentro).FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// Selección de el centro
        /// </summary>
        public CentroListDto SelectedCentro
        {
            get { return selectedCentro; }
            set
            {
                if (value == selectedCentro)
                    return;

                selectedCentro = value;
                NotifyOfPropertyChange("SelectedCentro");

                // A new centro invalidates the worker, its fichas and the listed cotizaciones.
                SelectedTrabajador = null;
                Fichas = null;
                SelectedFicha = null;
                Cotizaciones = null;
            }
        }

        /// <summary>
        /// Selección de el trabajador
        /// </summary>
        public TrabajadorListDto SelectedTrabajador
        {
            get { return selectedTrabajador; }
            set
            {
                if (value == selectedTrabajador)
                    return;

                selectedTrabajador = value;
                NotifyOfPropertyChange("SelectedTrabajador");

                // The NombreTrabajador setter ignores the assigned value and recomputes the text
                // from SelectedTrabajador, so this just refreshes the displayed name.
                NombreTrabajador = string.Empty;

                Fichas = null;
                SelectedFicha = null;
                Cotizaciones = null;

                if (value != null)
                {
                    // Loads the full worker by Id to get its fichas; the list DTO alone is not
                    // used for them.
                    Fichas = TrabajadorService.GetById(SelectedTrabajador.Id).Fichas;

                    // Only a single ficha is picked automatically, which through the SelectedFicha
                    // setter also loads the cotizaciones; with several the user must choose one.
                    if (Fichas.Count == 1)
                    {
                        SelectedFicha = Fichas[0];
                        NotifyOfPropertyChange(() => SelectedFicha);
                    }
                }
            }
        }

        public string NombreTrabajador
        {
            get { return nombreTrabajador; }
            set
            {
                // The incoming value is discarded: the name is always
                // SelectedTrabajador.ToString(), or empty with no worker.
                nombreTrabajador = SelectedTrabajador == null ? string.Empty : SelectedTrabajador.ToString();
                NotifyOfPropertyChange("NombreTrabajador");
            }
        }

        public FichaListDto SelectedFicha
        {
            get { return selectedFicha; }
            set
            {
                if (value == selectedFicha)
                    return;

                selectedFicha = value;
                NotifyOfPropertyChange("SelectedFicha");

                Cotizaciones = null;

                if (value != null)
                {
                    // Cotizaciones is only ever set non-null here, after a ficha is chosen; every
                    // upstream setter resets it, which ClickImprimir and ClickExportarExcel rely
                    // on.
                    Cotizaciones = new ObservableCollection<CotizacionTrabajadorListadoDto>(NominasService.GetListadoCotizaciones(SelectedFicha.Id));
                }
            }
        }

        /// <summary>
        /// Listado de empresas por usuario
        /// </summary>
        public IList<EmpresaListDto> Empresas
        {
            get { return empresas; }
            set
            {
                empresas = value;
                NotifyOfPropertyChange("Empresas");
            }
        }

        /// <summary>
        /// Listado de centros
        /// </summary>
        public IList<CentroListDto> Centros
        {
            get { return centros; }
            set
            {
                centros = value;
                NotifyOfPropertyChange("Centros");
            }
        }

        public ObservableCollection<FichaListDto> Fichas
        {
            get { return fichas; }
            set
            {
                fichas = value;

                NotifyOfPropertyChange("Fichas");
            }
        }

        public ObservableCollection<CotizacionTrabajadorListadoDto> Cotizaciones
        {
            get { return cotizaciones; }
            set
            {
                cotizaciones = value;

                NotifyOfPropertyChange("Cotizaciones");
            }
        }

        /// <summary>
        /// The original source is cast directly to TextBox, so this handler expects to be wired to
        /// a text box. A search only runs when the text differs from the selected worker's
        /// ToString: leaving the box with the name it already shows does nothing, typing a fragment
        /// searches, and emptying it clears the worker.
        /// </summary>
        public void LostFocusTrabajadorBusqueda(RoutedEventArgs e)
        {
            var textBoxNombre = (TextBox)e.OriginalSource;

            var busqueda = textBoxNombre.Text;
            if (!string.IsNullOrEmpty(busqueda))
            {
                if (SelectedTrabajador is null ||
                    SelectedTrabajador.ToString().CompareTo(busqueda) != 0)
                {
                    BuscarTrabajadorPorPantalla(busqueda);
                }
            }
            else if (string.IsNullOrEmpty(busqueda))
            {
                SelectedTrabajador = null;
            }
        }

        /// <summary>
        /// An empty search text lists every worker of the selected centro, or of all centros when
        /// none is selected.
        /// </summary>
        public void ClickTrabajador()
        {
            BuscarTrabajadorPorPantalla(string.Empty);
        }

        /// <summary>
        /// Needs a selected empresa. With a centro, one service call; without one, the search runs
        /// once per centro in Centros and results are concatenated, e.g. three centros mean three
        /// calls. Zero results show a message and clear the worker, one result is selected
        /// directly, and more open the picker.
        /// </summary>
        private void BuscarTrabajadorPorPantalla(string busqueda)
        {
            var limite = 0;
            if (SelectedEmpresa != null)
            {
                IList<TrabajadorListDto> trabajadoresListDto;
                if (SelectedCentro != null)
                {
                    trabajadoresListDto = TrabajadorService.GetTrabajadoresBusqueda(SelectedEmpresa.EmpresaLaboralId, SelectedCentro.Id, limite, busqueda);
                }
                else
                {
                    var trabajadoresTodosCentros = new List<TrabajadorListDto>();
                    foreach (var centro in Centros)
                    {
                        var trabajadoresListCentro = TrabajadorService.GetTrabajadoresBusqueda(SelectedEmpresa.EmpresaLaboralId, centro.Id, limite, busqueda);
                        trabajadoresTodosCentros.AddRange(trabajadoresListCentro);
                    }
                    trabajadoresListDto = trabajadoresTodosCentros;
                }

                if (trabajadoresListDto.Count == 0)
                {
                    var mensaje = Evolution.Laboral.Presentation.WPF.Resources.Labels.BusquedaSinResultados;

                    DXMessageBox.Show(mensaje, "", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                    SelectedTrabajador = null;
                }
                else if (trabajadoresListDto.Count == 1)
                {
                    SelectedTrabajador = trabajadoresListDto[0];
                }
                else
                {
                    var vm = new ListTrabajadorBusquedaViewModel(EventAggregator, trabajadoresListDto, SelectedTrabajador);

                    // ShowDialog blocks until the picker closes, so the view model can be read
                    // right after; the current worker is passed in and only replaced if the dialog
                    // was accepted with a selection.
                    ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(vm);

                    if (vm.Accepted && vm.SelectedTrabajador != null)
                        SelectedTrabajador = vm.SelectedTrabajador;
                    else
                        SelectedTrabajador = null;
                }
            }
            else
            {
                // Without an empresa no search is attempted; the user is told and the worker is
                // cleared.
                var mensaje = Evolution.Laboral.Presentation.WPF.Resources.Labels.BusquedaEmpresaError;

                DXMessageBox.Show(mensaje, "", MessageBoxButton.OK, MessageBoxImage.Asterisk);

                SelectedTrabajador = null;
            }
        }

        /// <summary>
        /// Loads only once; later calls do nothing while Empresas is non-null.
        /// </summary>
        public void LoadEmpresas()
        {
            if (Empresas == null)
                Empresas = this.EmpresaLaboralService.GetAllEmpresas();
        }

        /// <summary>
        /// Generar el listado de centros por empresa seleccionada.
        /// </summary>
        public void LoadCentros()
        {
            // Only loads when Centros is null, so callers reset it first, as the SelectedEmpresa
            // setter does. An empresa without laboral data gets an empty list plus a warning;
            // otherwise centros are ordered by Codigo.
            if (SelectedEmpresa != null)
            {
                if (Centros == null)
                {
                    if (EmpresaLaboralService.ExisteEmpresa(SelectedEmpresa.Id))
                    {
                        Centros = EmpresaLaboralService.GetCentrosByEmpresa(SelectedEmpresa.Id).OrderBy(x => x.Codigo).ToList();
                    }
                    else
                    {
                        Centros = new List<CentroListDto>();

                        var mensaje = Evolution.Laboral.Presentation.WPF.Resources.Labels.NoExisteInfoDeLaboralParaEmpresa;

                        DXMessageBox.Show(mensaje, "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }
                }
            }
            else
            {
                // With no empresa, an empty list is set so bindings have a collection, and an
                // error is shown.
                Centros = new List<CentroListDto>();
                var mensaje = Evolution.Laboral.Presentation.WPF.Resources.Labels.BusquedaEmpresaError;

                DXMessageBox.Show(mensaje, "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        public void ClickImprimir()
        {
            // The report is resolved by name with the screen's culture code before the
            // Cotizaciones check.
            var report = ContainerBootstrapper.Container.Resolve<ReportBase>("ListadoCotizacionTrabajador", new ParameterOverride("cultureCode", this.CultureCode));

            // A non-null Cotizaciones means a ficha, and therefore a worker and an empresa, were
            // selected, so those are dereferenced below without checks; the centro can still be
            // null after an all-centros search, hence its null checks.
            if (this.Cotizaciones == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ElijaUnaFicha);
                return;
            }
            
            report.DataSource = this.Cotizaciones.ToList();
            // Empty parts become empty strings but the separator stays, e.g. Codigo "01" with no
            // name gives "01 - ".
            string empresa = string.Format("{0} - {1}", !string.IsNullOrEmpty(this.SelectedEmpresa.Codigo) ? this.SelectedEmpresa.Codigo : string.Empty,
                                                        !string.IsNullOrEmpty(this.SelectedEmpresa.NombreEmpresa) ? this.SelectedEmpresa.NombreEmpresa : string.Empty);
            string centro = string.Format("{0} - {1}", this.SelectedCentro != null && !string.IsNullOrEmpty(this.SelectedCentro.Codigo) ? this.SelectedCentro.Codigo : string.Empty,
                                                        this.SelectedCentro != null && !string.IsNullOrEmpty(this.SelectedCentro.Nombre) ? this.SelectedCentro.Nombre : string.Empty);
            // Worker header is NifCif, code and full name joined by " - ", each part blank when
            // missing.
            string trabajador = string.Format("{0} - {1} - {2}", !string.IsNullOrEmpty(this.SelectedTrabajador.NifCif) ? this.SelectedTrabajador.NifCif : string.Empty,
                                                                 !string.IsNullOrEmpty(this.SelectedTrabajador.CodigoTrabajador) ? this.SelectedTrabajador.CodigoTrabajador : string.Empty,
                                                                 !string.IsNullOrEmpty(this.SelectedTrabajador.NombreCompleto) ? this.SelectedTrabajador.NombreCompleto : string.Empty);

            report.Parameters[@"Empresa"].Value = empresa;
            report.Parameters[@"Centro"].Value = centro;
            report.Parameters[@"Trabajador"].Value = trabajador;
            report.Parameters[@"Ficha"].Value = this.SelectedFicha.Numero;
            report.Parameters[@"Contrato"].Value = this.SelectedFicha.Contrato;
            report.Parameters[@"FechaAlta"].Value = this.SelectedFicha.FechaAlta;
            report.Parameters[@"FechaBaja"].Value = this.SelectedFicha.FechaBaja;


            // Parameters are hidden and RequestParameters is off so the preview shows directly
            // without prompting for the values set above.
            foreach (Parameter parameter in report.Parameters)
            {
                parameter.Visible = false;
            }

            report.RequestParameters = false;

            // The preview is modal, so the print tool is disposed only after it closes; SaveState
            // false keeps the window state from being persisted, and the window opens centred.
            using (ReportPrintTool printTool = new ReportPrintTool(report))
            {
                printTool.PreviewForm.SaveState = false;
                printTool.PreviewForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                printTool.ShowRibbonPreviewDialog();
            }
        }

        public void ClickExportarExcel()
        {
            // Export works from the grid in the view rather than from Cotizaciones, which here
            // only serves as the check that a ficha was chosen.
            if (this.Cotizaciones != null)
            {
                ListadoCotizacionTrabajadorView view = this.GetView() as ListadoCotizacionTrabajadorView;
                if (view != null && view.tableViewCotizaciones != null)
                {
                    MemoryStream stream = new MemoryStream();
                    XlsExportOptions options = new XlsExportOptions(TextExportMode.Text, false);

                    // Columns are fitted before exporting so the sheet gets the same widths;
                    // TextExportMode.Text writes cell values as text.
                    view.tableViewCotizaciones.BestFitColumns();

                    view.tableViewCotizaciones.ExportToXls(stream, options);

                    // The file name is the localized listing label plus ".xls"; the in-memory
                    // stream is passed with it to ExcelManager.OpenExcel.
                    string docName = string.Format("{0}{1}", Labels.ListadoCotizacionTrabajador, ".xls");

                    ExcelManager.OpenExcel(stream, docName);
                }
            }
            else
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.ElijaUnaFicha);
            }
        }

        /// <summary>
        /// Inicializar datos Pantalla
        /// </summary>
        private void Initialize()
        {
            // Empresas are loaded first because the preselection searches that list; the match is
            // on Id against the user's selected empresa, and assigning it triggers the centro load
            // and main-centro choice.
            LoadEmpresas();
            if (RalrolioUserProvider.GetCurrentUser().SelectedEmpresa != null)
            {
                this.SelectedEmpresa = this.Empresas.Where(x => x.Id == RalrolioUserProvider.GetCurrentUser().SelectedEmpresa.Id).FirstOrDefault();
            }
        }

        /// <summary>
        /// Dependiendo de los parametros, se busca y selecciona unos datos u otros
        /// </summary>
        public void LoadByEditTrabajador(int empresaId, int idCentro, int idTrabajador, int idFicha)
        {
            // This overload matches on EmpresaLaboralId, unlike Initialize, which matches on Id;
            // the setter cascade loads the centros.
            this.SelectedEmpresa = this.Empresas.FirstOrDefault(x => x.EmpresaLaboralId == empresaId);

            // Checks the backing field; after the assignment above it holds the loaded list when
            // an empresa was found.
            if (this.centros != null)
            {
                this.SelectedCentro = this.Centros.FirstOrDefault(x => x.Id == idCentro);

                if (this.SelectedCentro != null)
                {
                    // Fetches every worker of the centro (limit 0, no search text) to locate the
                    // requested one.
                    var trabajadores = TrabajadorService.GetTrabajadoresBusqueda(SelectedEmpresa.EmpresaLaboralId, SelectedCentro.Id, 0, null);

                    // Prefers the row matching both ficha and worker, falling back to any row of
                    // that worker: worker 7 with rows for fichas 3 and 5 and idFicha 5 gives the
                    // ficha 5 row, while idFicha 9 gives the first row of worker 7.
                    var trabajador = trabajadores.FirstOrDefault(x => x.IdFicha == idFicha && x.Id == idTrabajador);

                    if (trabajador == null)
                        trabajador = trabajadores.FirstOrDefault(x => x.Id == idTrabajador);

                    // idFicha is not used to set SelectedFicha; the ficha is only chosen
                    // automatically by the SelectedTrabajador setter when the worker has exactly
                    // one.
                    this.SelectedTrabajador = trabajador;
                }
            }
        }

    }
}
