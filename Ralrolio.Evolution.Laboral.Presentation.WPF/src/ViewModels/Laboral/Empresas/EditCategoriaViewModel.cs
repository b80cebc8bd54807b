/*
 * Edits one category of a collective agreement (the ConvenioDto passed in), whose sibling
 * categories and salary items drive the lookups, filters and navigation here. The constructor
 * stores the services, copies the extra-pay list and the code/year pairs already taken, starts
 * loading the combo lists and then calls IniPropertyListeners. Contracts, job posts and formulas
 * arrive on background tasks, so those lists can be null until their change notifications fire.
 * Next and Previous step through the agreement's categories in a fixed sort order. SaveCategoria
 * rejects a taken code/year pair or a failed CheckBeforeSave, and otherwise marks the item saved
 * and closes with a true result.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    public partial class EditCategoriaViewModel : BaseEditViewModel<CategoriaDto>,
                                          IEditCategoriaViewModel
    {
        /// <summary>
        /// Filled from ConvenioService.GetAll on the first read of ConveniosList.
        /// </summary>
        private IList<ConvenioListDto> conveniosList;

        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();
        private IList<LimiteGrupoTarifaDto> gruposTarifa;
        private IList<ContratoDto> contratosList;
        private ConvenioListDto selectedListConvenio;
        private ConceptoSalarialCategoriaDto selectedConceptoSalarial;
        private LineaAntiguedadCategoriaDto selectedLineaAntiguedad;
        private ConvenioDto convenio;

        /// <summary>
        /// Each pair is (Codigo, Anyo), as SaveCategoria compares them against the selected
        /// category.
        /// </summary>
        private IList<Tuple<int, int>> CodigosAnyoYaUsados;

        /// <summary>
        /// Full list of extra payments; PagasExtra filters it per category.
        /// </summary>
        private IList<PagaExtraDto> pagasExtra;
        private DatosAntiguedadData datosAntiguedadData;
        private IList<PuestoTrabajoDto> puestosDeTrabajo;
        private IList<FormulaDto> formulas;
        private bool isInitialized;

        public EditCategoriaViewModel(
            IFormulaService formulaService,
            IPuestoTrabajoService puestoTrabajoService,
            ICategoriaService service,
            IConvenioService convenioService,
            IEventAggregator eventAggregator,
            CategoriaDto currentItem,
            IWindowManager windowManager,
            ObservableCollection<PagaExtraDto> pagasExtra,
            IList<Tuple<int, int>> codigosYaUsados,
            ConvenioDto convenio)
            : base(service, eventAggregator, currentItem)
        {
            this.WindowManager = windowManager;
            this.Convenio = convenio;
            this.FormulaService = formulaService;
            this.ConvenioService = convenioService;
            this.PuestoTrabajoService = puestoTrabajoService;
            // ToList makes a new list, so later changes to the caller's ObservableCollection do
            // not reach this one.
            this.pagasExtra = pagasExtra.ToList();
            this.CodigosAnyoYaUsados = codigosYaUsados;

            // Loading is started, not awaited: ContratosList, PuestosDeTrabajo and Formulas may
            // still be null when the constructor returns.
            this.LoadCombos();

            IniPropertyListeners();
        }

        public ConvenioDto Convenio
        {
            get
            {
                return convenio;
            }
            set
            {
                if (Equals(value, convenio))
                    return;

                convenio = value;

                NotifyOfPropertyChange(() => Convenio);
            }
        }

        /// <summary>
        /// Salary items of the agreement not yet assigned to the category, plus the one currently
        /// selected, so the grid editor can still show the selected row's value. Category codes are
        /// strings and are compared after int.Parse, so they must be numeric or a FormatException
        /// is thrown. Example: agreement codes 1, 2, 3; category has "1" and "3"; selected is "3"
        /// gives {2}, then 3 is added back, giving {2, 3}. When the category has no items, the
        /// agreement's own collection is returned instead of a new one.
        /// </summary>
        public ObservableCollection<ConceptoSalarialConvenioDto> ConceptosSalarialesSeleccionables
        {
            get
            {
                if (base.SelectedItem.ConceptosSalariales == null ||
                    base.SelectedItem.ConceptosSalariales.Count == 0)
                {
                    return this.Convenio.ConceptosSalariales;
                }

                {
                    var codSeleccionados = new List<int>();
                    foreach (var codigo in base.SelectedItem.ConceptosSalariales
                        .Select(cs => cs.CodigoConceptoSalarial))
                    {
                        codSeleccionados.Add(int.Parse(codigo));
                    }

                    IList<ConceptoSalarialConvenioDto> res = Convenio.ConceptosSalariales.Where(cs => !codSeleccionados.Contains(cs.Codigo)).ToList();

                    if (this.SelectedConceptoSalarial != null &&
                        !string.IsNullOrEmpty(this.SelectedConceptoSalarial.CodigoConceptoSalarial) &&
                        res.Where(cs => cs.Codigo == int.Parse(this.SelectedConceptoSalarial.CodigoConceptoSalarial)).Count() == 0)
                    {
                        //Add the selected even though it is already added
                        var cod = int.Parse(this.SelectedConceptoSalarial.CodigoConceptoSalarial);
                        res.Add(Convenio.ConceptosSalariales.Where(cs => cs.Codigo == cod).FirstOrDefault());
                    }
                    return new ObservableCollection<ConceptoSalarialConvenioDto>(res);
                }
            }
        }

        /// <summary>
        /// Raised from the SelectedConceptoSalarial setter because the selectable list depends on
        /// the selection.
        /// </summary>
        private void SelectableConceptosSalarialesChanged()
        {
            NotifyOfPropertyChange(() => ConceptosSalarialesSeleccionables);
        }

        /// <summary>
        /// Extra payments from the constructor list whose Codigo is not used by any of the
        /// category's entries with a non-null PagaExtra. A new list is built on every read;
        /// LoadPagasExtra raises the notification that makes the view read it again.
        /// </summary>
        public IList<PagaExtraDto> PagasExtra
        {
            get
            {
                IList<PagaExtraDto> pagas = new List<PagaExtraDto>();

                foreach (var item in this.pagasExtra)
                {
                    if (
                        !SelectedItem.PagasExtra.Where(p => p.PagaExtra != null).Select(p => p.PagaExtra.Codigo).Contains(
                            item.Codigo))
                    {
                        pagas.Add(item);
                    }
                }

                return pagas;
            }
        }

        public bool IsNew
        {
            // An Id of zero or less counts as not yet persisted.
            get { return SelectedItem.Id <= 0; }
        }

        /// <summary>
        /// Subset of calculation keys offered for holidays: three keep their translated text from
        /// the full enum map, while FormulasVacaciones is labelled with the ClaveMVacaciones
        /// resource text instead. A new dictionary is built on every read.
        /// </summary>
        public Dictionary<ClaveCalculoConceptoSalarial, string> ClavesCalculoConceptoSalarialVacaciones
        {
            get
            {
                Dictionary<ClaveCalculoConceptoSalarial, string> clavesVacacion =
                    new Dictionary<ClaveCalculoConceptoSalarial, string>();

                Dictionary<ClaveCalculoConceptoSalarial, string> todasClaves =
                    EnumExtensions.GetTranslatedValues<ClaveCalculoConceptoSalarial>("ClaveCalculoConceptoSalarial",
                                                                                    true, " - ", false);
                clavesVacacion.Add(ClaveCalculoConceptoSalarial.Ninguno,
                                   todasClaves[ClaveCalculoConceptoSalarial.Ninguno]);
                clavesVacacion.Add(ClaveCalculoConceptoSalarial.Normalizar,
                                   todasClaves[ClaveCalculoConceptoSalarial.Normalizar]);
                clavesVacacion.Add(ClaveCalculoConceptoSalarial.ConceptoSalarial,
                                   todasClaves[ClaveCalculoConceptoSalarial.ConceptoSalarial]);

                clavesVacacion.Add(ClaveCalculoConceptoSalarial.FormulasVacaciones,
                                   Resources.Labels.ClaveMVacaciones);

                return clavesVacacion;
            }
        }

        private IConvenioService ConvenioService { get; set; }
        public IPuestoTrabajoService PuestoTrabajoService { get; set; }
        public IFormulaService FormulaService { get; set; }
        private IWindowManager WindowManager { get; set; }

        public IList<ConvenioListDto> ConveniosList
        {
            get
            {
                // Assigning through the property rather than the field also raises the change
                // notification.
                if (conveniosList == null)
                    ConveniosList = ConvenioService.GetAll();

                return conveniosList;
            }
            set
            {
                if (Equals(value, conveniosList))
                {
                    return;
                }
                conveniosList = value;
                NotifyOfPropertyChange(() => ConveniosList);
            }
        }

        public ConceptoSalarialCategoriaDto SelectedConceptoSalarial
        {
            get { return selectedConceptoSalarial; }
            // After storing the value, the selectable salary items are re-announced on a
            // thread-pool task, because that list re-adds the selected item.
            set
            {
                if (Equals(value, selectedConceptoSalarial))
                {
                    return;
                }
                selectedConceptoSalarial = value;
                this.NotifyOfPropertyChange(() => this.SelectedConceptoSalarial);

                Task.Run(() =>
                {
                    this.SelectableConceptosSalarialesChanged();
                    return;
                });
            }
        }

        public LineaAntiguedadCategoriaDto SelectedLineaAntiguedad
        {
            get { return selectedLineaAntiguedad; }
            set
            {
                if (Equals(value, selectedLineaAntiguedad))
                {
                    return;
                }
                selectedLineaAntiguedad = value;
                NotifyOfPropertyChange(() => SelectedLineaAntiguedad);
            }
        }

        public IList<LimiteGrupoTarifaDto> GruposTarifa
        {
            get
            {
                // Loaded lazily from the category service on first read.
                if (gruposTarifa == null)
                    GruposTarifa = Service.GetGruposTarifa();

                return gruposTarifa;
            }
            set
            {
                if (Equals(value, gruposTarifa))
                {
                    return;
                }
                gruposTarifa = value;
                NotifyOfPropertyChange(() => GruposTarifa);
            }
        }

        public IList<ContratoDto> ContratosList
        {
            // Filled by LoadContratos, started from LoadCombos.
            get { return contratosList; }
            set
            {
                if (Equals(value, contratosList))
                {
                    return;
                }
                contratosList = value;
                NotifyOfPropertyChange(() => ContratosList);
            }
        }

        /// <summary>
        /// The getter creates an empty instance on demand. The setter ignores the value it is
        /// given: it clears the field and notifies, so the next read yields a fresh empty instance.
        /// </summary>
        public DatosAntiguedadData DatosAntiguedadData
        {
            get
            {
                if (datosAntiguedadData == null)
                    datosAntiguedadData = new DatosAntiguedadData();
                return datosAntiguedadData;
            }
            set
            {
                datosAntiguedadData = null;
                NotifyOfPropertyChange(() => DatosAntiguedadData);
            }
        }

        public Dictionary<ClaveCalculo, string> ClavesCalculoPagasExtra
        {
            // Translated ClaveCalculo values, rebuilt on every read.
            get { return EnumExtensions.GetTranslatedValues<ClaveCalculo>("ClaveCalculo", false); }
        }

        public Dictionary<ClaveCalculoConceptoSalarial, string> ClavesCalculoConceptosSalariales
        {
            // Queried from the agreement service on each read, not cached.
            get { return ConvenioService.GetClavesCalculoConceptoSalarial(); }
        }

        /// <summary>
        /// The background loader writes the backing field directly and notifies on completion, so
        /// this setter is not the only way the value changes.
        /// </summary>
        public IList<PuestoTrabajoDto> PuestosDeTrabajo
        {
            get { return puestosDeTrabajo; }
            set
            {
                if (!ReferenceEquals(value, puestosDeTrabajo))
                {
                    puestosDeTrabajo = value;
                    NotifyOfPropertyChange(() => PuestosDeTrabajo);
                }
            }
        }

        /// <summary>
        /// Same pattern as PuestosDeTrabajo: InternalLoadFormulas assigns the field and
        /// OnLoadTaskFormulasCompleted raises the notification.
        /// </summary>
        public IList<FormulaDto> Formulas
        {
            get { return formulas; }
            set
            {
                if (!ReferenceEquals(value, formulas))
                {
                    formulas = value;
                    NotifyOfPropertyChange(() => Formulas);
                }
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // Re-announces SelectedItem so bindings on its members refresh when the edited
            // category is replaced, for example by Next or Previous.
            NotifyOfPropertyChange(() => SelectedItem);
        }

        /// <summary>
        /// Looks for another category in the agreement (excluded by reference from the selected
        /// one) with the same Codigo and Anyo. On a match it shows a message and replaces the
        /// selected code with the lowest free one.
        /// </summary>
        private void IsCategoriaRepetida(object obj)
        {
            CategoriaDto categoria = obj as CategoriaDto;

            if (Convenio.Categorias.Where(x => x != SelectedItem)
                                   .Any(y => y.Codigo == categoria.Codigo &&
                                             y.Anyo == categoria.Anyo))
            {
                DisplayMessagesHelper.ShowMessageBox(Labels.CodigoRepetido,
                                        Labels.CategoriaMismoCodigoAnyo);
                SelectedItem.Codigo = GetCodigoFactible();
            }
        }

        /// <summary>
        /// Returns the lowest code from 1 to 9998 that no category in the agreement uses, whatever
        /// its year, or 0 when all are taken. Example: codes {1, 2, 4} give 3.
        /// </summary>
        private int GetCodigoFactible()
        {
            for (int i = 1; i < 9999; i++)
            {
                if (!Convenio.Categorias.Any(x => x.Codigo == i))
                {
                    return i;
                }
            }
            return 0;
        }

        #region Commands
        private ICommand nextCommand;
        private ICommand previousCommand;

        /// <summary>
        /// Created once on first read; later reads return the same RelayCommand.
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                if (nextCommand == null)
                    nextCommand = new RelayCommand(p => Next());

                return nextCommand;
            }
        }

        public ICommand PreviousCommand
        {
            get
            {
                if (previousCommand == null)
                    previousCommand = new RelayCommand(p => Previous());

                return previousCommand;
            }
        }

        /// <summary>
        /// Moves to the following category and refreshes DisplayName for the new item.
        /// </summary>
        public override void Next()
        {
            SelectedItem = GetNextCategoria();
            NotifyOfPropertyChange(() => DisplayName);
        }

        public override void Previous()
        {
            SelectedItem = GetPreviousCategoria();
            NotifyOfPropertyChange(() => DisplayName);
        }

        /// <summary>
        /// Sorts by FechaInicio, its month, Codigo and Anyo, then finds the selected item with
        /// IndexOf. Being first (0) or not found (-1) wraps to the last item. Example with 3
        /// categories: index 0 gives 2, index 2 gives 1. With no agreement or no categories, the
        /// current item is returned unchanged.
        /// </summary>
        private CategoriaDto GetPreviousCategoria()
        {
            if (this.Convenio != null && this.Convenio.Categorias != null && this.Convenio.Categorias.Count > 0)
            {
                var idx = this.Convenio.Categorias.OrderBy(x => x.FechaInicio).ThenBy(x => x.FechaInicio.Month).ThenBy(x => x.Codigo).ThenBy(x => x.Anyo).ToList().IndexOf(this.SelectedItem);

                if (idx <= 0)
                    idx = this.Convenio.Categorias.Count - 1;
                else
                    idx--;

                return this.Convenio.Categorias.OrderBy(x => x.FechaInicio).ThenBy(x => x.FechaInicio.Month).ThenBy(x => x.Codigo).ThenBy(x => x.Anyo).ToList()[idx];
            }

            return this.SelectedItem;
        }

        /// <summary>
        /// Same ordering as GetPreviousCategoria. Being last wraps to 0, and not found (-1)
        /// increments to 0, so an unlisted item also moves to the first. Example with 3 categories:
        /// index 2 gives 0, index 0 gives 1.
        /// </summary>
        private CategoriaDto GetNextCategoria()
        {
            if (this.Convenio != null && this.Convenio.Categorias != null && this.Convenio.Categorias.Count > 0)
            {
                var idx = this.Convenio.Categorias.OrderBy(x => x.FechaInicio).ThenBy(x => x.FechaInicio.Month).ThenBy(x => x.Codigo).ThenBy(x => x.Anyo).ToList().IndexOf(this.SelectedItem);

                if (idx >= this.Convenio.Categorias.Count - 1)
                    idx = 0;
                else
                    idx++;

                return this.Convenio.Categorias.OrderBy(x => x.FechaInicio).ThenBy(x => x.FechaInicio.Month).ThenBy(x => x.Codigo).ThenBy(x => x.Anyo).ToList()[idx];
            }

            return this.SelectedItem;
        }

        #endregion

        /// <summary>
        /// Handler for the grid's new-row initialisation. It takes the data behind the new-item
        /// row, or a service default when there is none, and writes its ConceptoSalarial into the
        /// new row's cell. args.Source is expected to be a TableView.
        /// </summary>
        public void NewConceptoSalarial(InitNewRowEventArgs args)
        {
            ConceptoSalarialCategoriaDto objrow =
                (args.Source as TableView).NewItemRowData.Row as ConceptoSalarialCategoriaDto;

            if (objrow == null)
                objrow = Service.NewConceptoSalarial();

            (args.Source as TableView).Grid.SetCellValue(args.RowHandle, "ConceptoSalarial", objrow.ConceptoSalarial);
        }

        /// <summary>
        /// Opens a modal dialog resolved from the container. The ParameterOverride names must match
        /// the constructor parameter names of the resolved view model, which receives the
        /// category's items and the selected one.
        /// </summary>
        public void EditConceptosSalarialesAsociados()
        {
            IEditConceptosSalarialesAsociadosCategoriasViewModel viewModel =
                ContainerBootstrapper.Resolve<IEditConceptosSalarialesAsociadosCategoriasViewModel>(
                    new ParameterOverride("selectableConceptos",SelectedItem.ConceptosSalariales),
                    new ParameterOverride("conceptoSalarial",SelectedConceptoSalarial));

            WindowManager.ShowDialog(viewModel);
        }

        public void NewLineaAntiguedad(InitNewRowEventArgs args)
        {
            // As with salary items, the service default fills Aplicar and TipoCambio when the new
            // row has no data, or has neither of the two.
            LineaAntiguedadCategoriaDto objrow =
                (args.Source as TableView).NewItemRowData.Row as LineaAntiguedadCategoriaDto;

            // The default replaces the row only when both fields are null; if just one is set, the
            // row keeps its own values, including the null one.
            if (objrow == null || (objrow.Aplicar == null && objrow.TipoCambio == null))
                objrow = Service.NewLineaAntiguedad();

            (args.Source as TableView).Grid.SetCellValue(args.RowHandle, "Aplicar", objrow.Aplicar);
            (args.Source as TableView).Grid.SetCellValue(args.RowHandle, "TipoCambio", objrow.TipoCambio);
        }

        /// <summary>
        /// Without an agreement no dialog opens. Unlike EditConceptosSalarialesAsociados, this
        /// passes the agreement's full item list and the selected seniority line.
        /// </summary>
        public void EditConceptosIncluidos()
        {
            if (Convenio == null)
                return;

            IEditConceptosSalarialesIncluidosLineasCategoriaViewModel viewModel =
                ContainerBootstrapper.Resolve<IEditConceptosSalarialesIncluidosLineasCategoriaViewModel>(
                    new ParameterOverride("selectableConceptos", Convenio.ConceptosSalariales),
                    new ParameterOverride("selectedLineaAntiguedad", SelectedLineaAntiguedad));

            WindowManager.ShowDialog(viewModel);
        }

        public void SaveCategoria()
        {
            // Any pair matching the selected category's code and year blocks the save with an
            // error message before other checks run.
            Tuple<int, int> codigoAnyoYaUsado = CodigosAnyoYaUsados.Where(x => x.Item1 == SelectedItem.Codigo && x.Item2 == SelectedItem.Anyo).FirstOrDefault();

            if (codigoAnyoYaUsado != null && CodigosAnyoYaUsados.Contains(codigoAnyoYaUsado))
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.YaExisteCategoriaCodigoAnyo, MessageBoxImage.Error);
                return;
            }

            // When CheckBeforeSave fails, the item's Error text is what the user sees.
            if (!CheckBeforeSave())
            {
                DisplayMessagesHelper.ShowMessageBox("Error", SelectedItem.Error, MessageBoxImage.Exclamation);
                return;
            }

            // Set before TryClose(true), so the flag is already true when the dialog closes with a
            // true result.
            SelectedItemSaved = true;
            TryClose(true);
        }

        private void LoadCombos()
        {
            // Contracts and job posts load on thread-pool tasks that nothing awaits; formulas load
            // through a WatchTaskAsync that reports completion by event.
            Task.Run(() => this.LoadContratos());
            Task.Run(() => this.LoadPuestosDeTrabajo());
            LoadFormulas();
        }

        public async Task LoadContratos()
        {
            // No await here, so the body runs synchronously on whichever thread calls it (a pool
            // thread from LoadCombos) and notifies through the property setter.
            ContratosList = Service.GetContratos();
        }

        public void LoadFormulas()
        {
            // Only starts a load while formulas have not been fetched yet.
            if (formulas == null)
            {
                var watchTask = new WatchTaskAsync<object>(this.InternalLoadFormulas());
                // Needed because InternalLoadFormulas assigns the field directly, bypassing the
                // Formulas setter and its notification.
                watchTask.OnTaskCompleted += this.OnLoadTaskFormulasCompleted;
            }
        }

        private async Task<object> InternalLoadFormulas()
        {
            // The assignment inside the lambda stores the list and also returns it as the task's
            // result.
            return await Task.Run(() => formulas = FormulaService.GetAll());
        }

        private void OnLoadTaskFormulasCompleted(object source, System.EventArgs e)
        {
            NotifyOfPropertyChange(() => Formulas);
        }

        private async Task LoadPuestosDeTrabajo()
        {

            // Task.Run with an async delegate unwraps the inner task, so completion fires after
            // InternalLoadPuestosDeTrabajo has stored the list.
            var watchTask = new WatchTaskAsync<object>(Task.Run<object>(() => InternalLoadPuestosDeTrabajo()));
            watchTask.OnTaskCompleted += this.OnLoadTaskPuestosTrabajoCompleted;

        }

        private async Task<object> InternalLoadPuestosDeTrabajo()
        {
            // Writes the field, not the property, so no notification is raised here;
            // OnLoadTaskPuestosTrabajoCompleted raises it. The returned null is not used.
            puestosDeTrabajo = PuestoTrabajoService.GetAll();
            return null;
        }

        private void OnLoadTaskPuestosTrabajoCompleted(object source, System.EventArgs e)
        {
            NotifyOfPropertyChange(() => PuestosDeTrabajo);
        }

        public async Task LoadPagasExtra()
        {
            // Only raises the change so the view reads PagasExtra again and gets the list filtered
            // against the category's current extra payments.
            NotifyOfPropertyChange(() => PagasExtra);
        }
    }
}
