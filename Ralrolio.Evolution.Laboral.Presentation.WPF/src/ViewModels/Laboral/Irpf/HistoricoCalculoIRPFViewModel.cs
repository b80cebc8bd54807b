/*
 * A screen for browsing stored IRPF withholding calculations: the user picks a company, a centre,
 * a fiscal year and a worker, and the screen loads that worker's employment records (fichas) and
 * the calculations stored for the chosen ficha and year. Selection works as a cascade of property
 * setters (company, centre, worker, ficha, calculation), where each setter resets what depends on
 * it, clears Calculados and reloads. Removing an item from Calculados deletes that record through
 * CalculoIRPFService. Companies load in the background when the screen is built, and the user's
 * current company is preselected on the UI thread. Printing goes through DatosCalculoIRPFHelper,
 * either as a PDF or as a report preview.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.ViewModels;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Modales;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.RightsManagement;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ClosedXML.Excel;
using Application = System.Windows.Application;
using Color = System.Drawing.Color;
using ListViewItem = System.Windows.Controls.ListViewItem;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using TextBox = System.Windows.Controls.TextBox;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    /// <summary>
    /// The screen is a docking screen guarded by the access permission named in this attribute. All
    /// of its state lives in the selection properties below, which are wired to each other through
    /// their setters.
    /// </summary>
    [AccessPermissionRestriction("AccesoHistoricoCalculoIRPF")]
    public class HistoricoCalculoIRPFViewModel : DXDockingScreen, IHistoricoCalculoIRPFViewModel
    {
        #region CONSTRUCTOR
        public HistoricoCalculoIRPFViewModel(ILayoutService layoutService,
                                             IEventAggregator eventAggregator,
                                             IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
                                             ITrabajadorService trabajadorService,
                                             IEmpresaLaboralService empresaLaboralService,
                                             ICalculoIRPFService calculoIRPFService,
                                             IEmpresaService empresaService)
        {

            // The services are stored before anything else runs, because assigning SelectedPeriodo
            // below already calls TrabajadorService through SetFichas.
            EventAggregator = eventAggregator;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            EmpresaLaboralService = empresaLaboralService;
            TrabajadorService = trabajadorService;
            EmpresaService = empresaService;
            CalculoIRPFService = calculoIRPFService;
            // The collection must exist before SelectedPeriodo is assigned, since that setter
            // calls Calculados.Clear().
            Calculados = new ObservableCollection<DatosCalculoIRPFDto>();

            // Going through the setter runs the full reset. With no worker yet, SetFichas leaves
            // Fichas null and the calculation list empty.
            SelectedPeriodo = DateTime.Now.Year;

            // This returns at once because companies load on a thread-pool task, so EmpresasList
            // is still null when the constructor finishes.
            InitializeViewModel();

            //Cuando se borre un elemento de la lista de Calculados, lo borramos de BBDD.
            //El caso en que se haga una busqueda nueva, solo añade a la lista. No borra de lista
            Calculados.CollectionChanged += Calculados_CollectionChanged;
        }

        /// <summary>
        /// Only events that carry OldItems, such as a Remove, reach the delete.
        /// ObservableCollection.Clear() raises a Reset with OldItems null, so the many Clear()
        /// calls made when the selection changes never delete anything from the database. Each
        /// removed item that is a BaseDto is deleted by its Id.
        /// </summary>
        private void Calculados_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (null != e.OldItems)
            {
                foreach (var item in e.OldItems)
                {
                    if (item is BaseDto)
                    {
                        CalculoIRPFService.Delete((item as BaseDto).Id);
                    }
                }
            }
        }
        #endregion

        #region PROPIEDADES
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        private ITrabajadorService TrabajadorService { get; set; }

        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        public IEmpresaService EmpresaService { get; set; }

        public ICalculoIRPFService CalculoIRPFService { get; set; }

        private int? selectedPeriodo { get; set; }
        public int? SelectedPeriodo
        {
            get
            {
                return selectedPeriodo;
            }
            set
            {
                // The setter reloads even when the year is unchanged. SetFichas fetches the
                // worker's fichas for that year, and that may already change SelectedFicha and
                // load calculations. The explicit Clear and reload then rebuild the list for the
                // new year in case the same ficha stayed selected.
                selectedPeriodo = value;
                NotifyOfPropertyChange(() => SelectedPeriodo);
                SetFichas();
                Calculados.Clear();
                ActualizarListaImportesCalculados();
            }
        }

        private int? selectedRevision { get; set; }
        public int? SelectedRevision
        {
            get
            {
                return selectedRevision;
            }
            set
            {
                selectedRevision = value;
                NotifyOfPropertyChange(() => SelectedRevision);
            }
        }

        public EmpresaSelectableDto selectedEmpresa;
        public EmpresaSelectableDto SelectedEmpresa
        {
            get { return selectedEmpresa; }
            set
            {
                selectedEmpresa = value;

                // This runs before the centre is chosen because the centre setter below reads
                // nothing from CentrosList, while the single-centre case needs the fresh list.
                CentrosList = EmpresaLaboralService.GetCentrosByEmpresa(SelectedEmpresa.Id);
                // A single centre is selected automatically, and its setter resets the worker,
                // ficha and list. Otherwise the reset happens here and SelectedCentro is cleared.
                if (CentrosList.Count == 1)
                {
                    SelectedCentro = CentrosList[0];
                }
                else
                {
                    SelectedCentro = null;
                    SelectedTrabajador = null;
                    SelectedFicha = null;
                    Fichas = null;
                    Calculados.Clear();
                }
                NotifyOfPropertyChange(() => SelectedEmpresa);
            }
        }

        private IList<EmpresaSelectableDto> empresasList;
        public IList<EmpresaSelectableDto> EmpresasList
        {
            get { return empresasList; }
            set
            {
                empresasList = value;
                NotifyOfPropertyChange(() => EmpresasList);
            }
        }

        public CentroListDto selectedCentro;
        public CentroListDto SelectedCentro
        {
            get { return selectedCentro; }
            set
            {
                // Resetting the worker only cascades if one was selected, because the worker
                // setter ignores assignments equal to its current value.
                selectedCentro = value;
                SelectedTrabajador = null;
                SelectedFicha = null;
                Fichas = null;

                if (null != Calculados && Calculados.Count > 0)
                {
                    Calculados.Clear();
                }

                NotifyOfPropertyChange(() => SelectedCentro);
            }
        }

        private IList<CentroListDto> centrosList;
        public IList<CentroListDto> CentrosList
        {
            get { return centrosList; }
            set
            {
                centrosList = value;
                NotifyOfPropertyChange(() => CentrosList);
            }
        }

        private TrabajadorListDto selectedTrabajador;
        public TrabajadorListDto SelectedTrabajador
        {
            get { return selectedTrabajador; }
            set
            {
                // The equality guard stops a repeated assignment, for example null after null,
                // from re-querying fichas and clearing the list again.
                if (value != selectedTrabajador)
                {
                    selectedTrabajador = value;
                    NotifyOfPropertyChange(() => SelectedTrabajador);

                    // The value given here is ignored. NombreTrabajador always derives its text
                    // from SelectedTrabajador.
                    NombreTrabajador = string.Empty;
                    SelectedFicha = null;
                    if (null != Calculados && Calculados.Count > 0)
                    {
                        Calculados.Clear();
                    }
                    // SetFichas comes last so the new worker and the cleared ficha are in place
                    // when Fichas picks a default ficha.
                    SetFichas();
                }
            }
        }

        private string nombreTrabajador;
        public string NombreTrabajador
        {
            get { return nombreTrabajador; }
            set
            {
                // Whatever is assigned, the stored text is the selected worker's ToString() or an
                // empty string. That same text is what LostFocusTrabajadorBusqueda compares
                // against to decide whether a new search is needed.
                nombreTrabajador = SelectedTrabajador == null ? string.Empty : SelectedTrabajador.ToString();
                NotifyOfPropertyChange(() => NombreTrabajador);
            }
        }

        private IList<FichaListDto> fichas;
        public IList<FichaListDto> Fichas
        {
            get
            {
                // The getter never returns null, so the view always binds to a list, even after
                // Fichas has been set to null.
                if (fichas == null)
                {
                    fichas = new List<FichaListDto>();
                }
                return fichas;
            }
            set
            {
                fichas = value;
                if (fichas == null || fichas.Count == 0)
                {
                    SelectedFicha = null;
                }
                else
                {
                    // The default ficha is the first one with no leaving date, meaning one still
                    // active in the year.
                    SelectedFicha = fichas.Where(f => f.FechaBaja == null || f.FechaBaja.Length == 0).FirstOrDefault();
                    if (SelectedFicha == null)
                    {
                        // If every ficha has a leaving date, the one with the earliest date is
                        // picked. For example, with dates 31/03/2023 and 15/01/2023 the 15/01/2023
                        // ficha wins. Each FechaBaja must be in exact dd/MM/yyyy form, because
                        // ParseExact throws FormatException on any other format.
                        SelectedFicha = fichas.OrderBy(f => DateTime.ParseExact(f.FechaBaja, "dd/MM/yyyy", CultureInfo.InvariantCulture)).FirstOrDefault();
                    }
                }
                NotifyOfPropertyChange(() => Fichas);
            }
        }

        private FichaListDto selectedFicha;
        public FichaListDto SelectedFicha
        {
            get { return selectedFicha; }
            set
            {
                if (value != selectedFicha)
                {
                    selectedFicha = value;
                    NotifyOfPropertyChange(() => SelectedFicha);

                    // Clearing first matters because ActualizarListaImportesCalculados only
                    // appends, so stale items from the previous ficha would otherwise stay.
                    if (null != Calculados && Calculados.Count > 0)
                    {
                        Calculados.Clear();
                    }
                    ActualizarListaImportesCalculados();
                }
            }
        }
        private void SetFichas()
        {
            // Fichas are fetched only when both a year and a worker are known, limited to the
            // range from the start to the end of that year.
            if (SelectedPeriodo.HasValue && null != selectedTrabajador)
            {
                Fichas = TrabajadorService.GetFichasDeTrabajador(selectedTrabajador.Id, SelectedPeriodo.Value.StartOfYear(), SelectedPeriodo.Value.EndOfYear());
            }
            else
            {
                Fichas = null;
            }
        }

        private ObservableCollection<DatosCalculoIRPFDto> calculados;
        public ObservableCollection<DatosCalculoIRPFDto> Calculados
        {
            get { return calculados; }
            set
            {
                calculados = value;
                NotifyOfPropertyChange(() => Calculados);
            }
        }

        private DatosCalculoIRPFDto selectedImporteCalculadoIrpf;
        public DatosCalculoIRPFDto SelectedImporteCalculadoIrpf
        {
            get { return selectedImporteCalculadoIrpf; }
            set
            {
                selectedImporteCalculadoIrpf = value;
                NotifyOfPropertyChange(() => SelectedImporteCalculadoIrpf);

                // ImporteSalariosMensuales is computed from the selected calculation, so the view
                // is told to re-read it every time the selection changes.
                NotifyOfPropertyChange(() => ImporteSalariosMensuales);
            }
        }

        /// <summary>
        /// This method adds the stored calculations for the selected ficha and year to Calculados
        /// without clearing the list first, so callers clear it beforehand. It then selects the
        /// last item, or null when the list is empty. If no ficha or year is set, it clears the
        /// list and the selection.
        /// </summary>
        private void ActualizarListaImportesCalculados()
        {
            if (null != SelectedFicha && SelectedPeriodo != null)
            {
                var importesCalculados = TrabajadorService.GetAllImportesCalculadosIrpfDeFicha(SelectedFicha.Id, SelectedPeriodo.Value);
                if (null != importesCalculados && importesCalculados.Count > 0)
                {
                    Calculados.AddRange(importesCalculados);
                }
                SelectedImporteCalculadoIrpf = Calculados.LastOrDefault();
            }
            else
            {
                if (null != Calculados && Calculados.Count > 0)
                {
                    Calculados.Clear();
                }
                SelectedImporteCalculadoIrpf = null;
            }
        }

        /// <summary>
        /// One helper instance is created on first use and then shared by the three dictionary
        /// properties below.
        /// </summary>
        public DatosCalculoIRPFHelper datosCalculoIRPFHelper { get; set; }
        public Dictionary<SITUACION_FAMILIAR, string> SituacionesFamiliares
        {
            get
            {
                if (datosCalculoIRPFHelper == null)
                    datosCalculoIRPFHelper = new DatosCalculoIRPFHelper();
                return datosCalculoIRPFHelper.SituacionesFamiliares;
            }
        }

        public Dictionary<DISCAPACIDAD, string> Discapacidades
        {
            get
            {
                if (datosCalculoIRPFHelper == null)
                    datosCalculoIRPFHelper = new DatosCalculoIRPFHelper();
                return datosCalculoIRPFHelper.Discapacidades;
            }
        }

        public Dictionary<TIPO_CONTRATO, string> TiposContratosLaborales
        {
            get
            {
                if (datosCalculoIRPFHelper == null)
                    datosCalculoIRPFHelper = new DatosCalculoIRPFHelper();
                return datosCalculoIRPFHelper.TiposContratosLaborales;
            }
        }

        /// <summary>
        /// The list is rebuilt on every read: twelve rows, January to December, each pairing a
        /// month label with that month's salary from the selected calculation. It is empty when no
        /// calculation is selected.
        /// </summary>
        public IList<ObjetoStrSDecimalDto> ImporteSalariosMensuales
        {
            get
            {
                var listado = new List<ObjetoStrSDecimalDto>();

                if (null != selectedImporteCalculadoIrpf)
                {
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Enero, Campo2 = selectedImporteCalculadoIrpf.SalarioEnero.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Febrero, Campo2 = selectedImporteCalculadoIrpf.SalarioFebrero.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Marzo, Campo2 = selectedImporteCalculadoIrpf.SalarioMarzo.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Abril, Campo2 = selectedImporteCalculadoIrpf.SalarioAbril.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Mayo, Campo2 = selectedImporteCalculadoIrpf.SalarioMayo.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Junio, Campo2 = selectedImporteCalculadoIrpf.SalarioJunio.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Julio, Campo2 = selectedImporteCalculadoIrpf.SalarioJulio.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Agosto, Campo2 = selectedImporteCalculadoIrpf.SalarioAgosto.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Septiembre, Campo2 = selectedImporteCalculadoIrpf.SalarioSeptiembre.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Octubre, Campo2 = selectedImporteCalculadoIrpf.SalarioOctubre.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Noviembre, Campo2 = selectedImporteCalculadoIrpf.SalarioNoviembre.Safe() });
                    listado.Add(new ObjetoStrSDecimalDto { Campo1 = Labels.Diciembre, Campo2 = selectedImporteCalculadoIrpf.SalarioDiciembre.Safe() });
                }

                return listado;
            }
        }

        #endregion

        #region CARGAR DESDE BBDD
        private void InitializeViewModel()
        {
            // Running on the thread pool keeps the constructor from blocking on the company query.
            Task.Run(() => LoadEmpresas());
        }

        public async Task LoadEmpresas()
        {
            // The load task is wrapped so that OnLoadEmpresasTaskCompleted is subscribed to its
            // completion event.
            new WatchTaskAsync<bool>(Task.Run<bool>(() => InternalLoadListEmpresas())).OnTaskCompleted += OnLoadEmpresasTaskCompleted;
        }

        protected virtual async Task<bool> InternalLoadListEmpresas()
        {
            await InternalLoadEmpresas();
            return true;
        }

        public async Task InternalLoadEmpresas()
        {
            // EmpresasList is assigned from the background thread here.
            // OnLoadEmpresasTaskCompleted raises the change notification again for the same
            // property.
            EmpresasList = EmpresaService.GetAllEmpresas();
            var empresaSeleccionada = RalrolioUserProvider.GetCurrentUser().SelectedEmpresa;
            if (empresaSeleccionada != null && EmpresasList != null && EmpresasList.Count > 0)
            {
                // The user's current company is matched by Codigo, not by object identity, because
                // the list comes from a separate query.
                var selected = EmpresasList.Where(e => e.Codigo.Equals(empresaSeleccionada.Codigo))?.FirstOrDefault();
                if (null != selected)
                {
                    // The assignment is marshalled to the UI thread because the SelectedEmpresa
                    // setter queries centres and resets bound properties.
                    Execute.OnUIThread(() => SelectedEmpresa = selected);
                }
            }
        }

        private void OnLoadEmpresasTaskCompleted(bool source, EventArgs eventArgs)
        {
            NotifyOfPropertyChange(() => EmpresasList);
        }

        #endregion

        /// <summary>
        /// Leaving the search box decides what to do from its text. Non-empty text that differs
        /// from the selected worker's display text starts a search. Empty text clears the worker.
        /// Text equal to the current worker's display text leaves everything as it is, so tabbing
        /// through an already-filled box does not re-query.
        /// </summary>
        public void LostFocusTrabajadorBusqueda(RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)e.OriginalSource;
            string busqueda = textBox.Text;

            if (!string.IsNullOrEmpty(busqueda) && (SelectedTrabajador == null ||
                SelectedTrabajador.ToString().CompareTo(busqueda) != 0))
            {
                BuscarTrabajadorPorPantalla(busqueda);
            }
            else if (string.IsNullOrEmpty(busqueda))
            {
                SelectedTrabajador = null;
            }
        }

        /// <summary>
        /// The button path always searches with empty text and relies on the same company, year and
        /// centre checks.
        /// </summary>
        public void ClickTrabajador()
        {
            BuscarTrabajadorPorPantalla(string.Empty);
        }

        /// <summary>
        /// The checks run in order: company, then year, then centre. The first two show a warning;
        /// a missing centre only clears the worker. Each failing case resets SelectedTrabajador,
        /// which empties fichas and calculations through its setter.
        /// </summary>
        private void BuscarTrabajadorPorPantalla(string busqueda)
        {
            //busqueda en la capa de servicio
            if (null == SelectedEmpresa)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.BusquedaEmpresaError, System.Windows.MessageBoxImage.Warning);
                SelectedTrabajador = null;
            }
            else if (null == this.SelectedPeriodo)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.SeleccionePeriodo, System.Windows.MessageBoxImage.Warning);
                SelectedTrabajador = null;
            }
            else if (null == SelectedCentro)
            {
                SelectedTrabajador = null;
            }
            else
            {
                var trabajadorSearchDto = new EmpresaLaboralDto { Id = SelectedEmpresa.Id };
                // A centre has already been chosen here.
                IList<TrabajadorListDto> trabajadorDtoList = TrabajadorService.GetTrabajadoresByEmpresaCentroEjercicio(SelectedEmpresa.Id, SelectedCentro.Id, SelectedPeriodo.Value);

                // With no match an information box appears. With exactly one match it is selected
                // directly. With more than one, a modal list lets the user choose.
                if (trabajadorDtoList.Count == 0)
                {
                    DXMessageBox.Show(Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.BusquedaSinResultados, string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
                    SelectedTrabajador = null;
                }
                else if (trabajadorDtoList.Count == 1)
                    SelectedTrabajador = trabajadorDtoList[0];
                else
                {
                    // The current worker is passed in so the dialog can start from it. Cancelling,
                    // or accepting with nothing chosen, clears the worker.
                    var viewModel = new ListTrabajadorBusquedaViewModel(EventAggregator, trabajadorDtoList, SelectedTrabajador);
                    ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(viewModel);

                    if (viewModel.Accepted && viewModel.SelectedTrabajador != null)
                        SelectedTrabajador = viewModel.SelectedTrabajador;
                    else
                        SelectedTrabajador = null;
                }
            }
        }

        /// <summary>
        /// This prints the selected calculation through DatosCalculoIRPFHelper.GetPdf, which
        /// receives the ficha and the worker's company, both reloaded through the service. A
        /// selected calculation only exists after a ficha of the selected worker has loaded the
        /// list, so SelectedFicha and SelectedTrabajador are expected to be set here.
        /// </summary>
        public void ImprimirAEAT()
        {
            if (null == SelectedImporteCalculadoIrpf)
                return;

            DatosCalculoIRPFHelper helper = new DatosCalculoIRPFHelper();

            var empresaDtoServicio = ContainerBootstrapper.Resolve<ICalculoIRPFService>();
            var ficha = empresaDtoServicio.GetFicha(SelectedFicha.Id);
            var empresa = empresaDtoServicio.GetEmpresaDeTrabajador(SelectedTrabajador.Id);
            // Only the Id, birth date and NIF are copied into the DTO passed to the helper.
            var trabajador = new TrabajadorDto { Id = SelectedTrabajador.Id, FechaNacimiento = SelectedTrabajador.FechaNacimiento, NifCif = SelectedTrabajador.NifCif };
            // The company name prefers NombreEmpresa and falls back to RazonSocial when it is
            // empty. The worker's name is built as "Nombre Apellido SegundoApellido", separated by
            // single spaces.
            helper.GetPdf(trabajador, ficha, SelectedImporteCalculadoIrpf, empresa.NifCif,
                !string.IsNullOrEmpty(empresa.NombreEmpresa) ? empresa.NombreEmpresa : empresa.RazonSocial,
                empresa.Codigo, SelectedTrabajador.NifCif, string.Format("{0} {1} {2}", SelectedTrabajador.Nombre, SelectedTrabajador.Apellido, SelectedTrabajador.SegundoApellido), SelectedTrabajador.CodigoTrabajador, SelectedImporteCalculadoIrpf.Periodo, true, string.Empty, null);
        }

        /// <summary>
        /// Unlike ImprimirAEAT, the company data here comes from SelectedEmpresa rather than from a
        /// lookup of the worker's company. The report is built by the helper and shown in a centred
        /// ribbon preview dialog.
        /// </summary>
        public void ImprimirReport()
        {
            if (null == SelectedImporteCalculadoIrpf)
            {
                return;
            }

            DatosCalculoIRPFHelper helper = new DatosCalculoIRPFHelper();

            var empresaDtoServicio = ContainerBootstrapper.Resolve<ICalculoIRPFService>();
            var ficha = empresaDtoServicio.GetFicha(SelectedFicha.Id);
            // The print tool is disposed when the using block ends, which happens after the modal
            // preview dialog closes.
            using (var printTool = new ReportPrintTool(helper.GetReportBase(SelectedTrabajador.Id, ficha, SelectedImporteCalculadoIrpf, SelectedEmpresa.NifCif, SelectedEmpresa.NombreEmpresa, SelectedEmpresa.Codigo, SelectedTrabajador.NifCif, SelectedTrabajador.NombreCompleto, SelectedTrabajador.CodigoTrabajador, SelectedImporteCalculadoIrpf.Periodo, CultureCode)))
            {
                ((PrintPreviewFormExBase)printTool.PreviewForm).SaveState = false;
                printTool.PreviewForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                printTool.ShowRibbonPreviewDialog();
            }
        }

        string ToEuro(decimal value)
        {
            // The custom format uses the current culture's separators and always shows at least
            // one integer digit and two decimals. For example, 1234.5 becomes "1.234,50 €" under
            // es-ES and "1,234.50 €" under the invariant culture, and 0 becomes "0.00 €".
            return value.ToString("###,###,##0.00 €");
        }
    }
}
