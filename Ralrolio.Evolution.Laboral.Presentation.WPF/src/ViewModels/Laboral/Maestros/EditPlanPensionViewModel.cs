/*
 * A view model for editing one pension plan record, built on a base edit-with-list view model that
 * receives the plan service and the current item. The constructor stores the injected services and
 * starts loading formulas in the background. Choosing a linked pay item triggers a refresh of the
 * list of selectable pay items. That list is rebuilt from the service on every read, leaving out
 * items already linked to the plan. Saving is refused while a linked row points to a pay item with
 * code 0. A separate dialog edits the plan's associated pay items.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    using Core.Presentation.Restricters;
    using Domain.Entities.Empresas;
    using Domain.Enums.Siltra;
    using System.Windows;

    /// <summary>
    /// Edit access is tied to this permission key, and the explicit interface property at the end
    /// of the class forwards the resulting flag to the inherited property.
    /// </summary>
    [EditPermissionRestriction("CrudPlanPension")]
    public class EditPlanPensionViewModel : BaseEditWithListViewModel<PlanPensionDto>, IEditPlanPensionViewModel, IEditPermissionRestriction
    {
        #region Fields

        /// <summary>
        /// The link row currently chosen in the grid; its pay item stays offered in the selectable
        /// list even though it is already linked.
        /// </summary>
        ConceptoSalarialPlanPensionDto selectedConceptoSalarial;

        /// <summary>
        /// Stays null until the background load assigns it, and LoadFormulas uses null to decide
        /// whether a load is still needed.
        /// </summary>
        IList<FormulaDto> formulas;

        #endregion

        #region Properties

        IWindowManager WindowManager { get; set; }

        #endregion

        #region Services

        IPlanPensionService PlanPensionService { get; set; }

        IConvenioService ConvenioService { get; set; }

        IConceptosSalarialesService ConceptosSalarialesService { get; set; }

        IFormulaService FormulaService { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor returns before formulas arrive, because LoadFormulas only starts the
        /// load and the Formulas notification comes from the completion handler.
        /// </summary>
        public EditPlanPensionViewModel(
            IWindowManager windowManager,
            IFormulaService formulaService,
            IConvenioService convenioService,
            IConceptosSalarialesService conceptoService,
            IPlanPensionService service,
            IEventAggregator eventAggregator,
            PlanPensionDto currentItem) : base(service, eventAggregator, currentItem)
        {
            PlanPensionService = service;
            ConceptosSalarialesService = conceptoService;
            ConvenioService = convenioService;
            FormulaService = formulaService;
            WindowManager = windowManager;

            LoadFormulas();
        }

        #endregion

        #region Public properties

        public ConceptoSalarialPlanPensionDto SelectedConceptoSalarial
        {
            get
            {
                return selectedConceptoSalarial;
            }
            set
            {
                // Skipping an equal value avoids a redundant notification and a needless reload of
                // the selectable list from the service.
                if (Equals(value, selectedConceptoSalarial))
                {
                    return;
                }

                selectedConceptoSalarial = value;
                NotifyOfPropertyChange(() => SelectedConceptoSalarial);
                // The refresh runs on a thread-pool task that is not awaited, so the setter
                // returns before the selectable list is re-read.
                Task.Run(() => this.SelectableConceptosSalarialesChanged());
            }
        }

        public ObservableCollection<ConceptoSalarialDto> ConceptosSalarialesSeleccionables
        {
            get
            {
                // The getter calls the service again on every read, so each binding refresh
                // reloads the master list.
                var entnidad = ConceptosSalarialesService.GetConceptosSalarialesMaestrosPlanPensionListDto();
                // When the plan has no links, the whole master list is offered.
                if (this.SelectedItem.Conceptos == null || this.SelectedItem.Conceptos.Count == 0)
                {
                    return new ObservableCollection<ConceptoSalarialDto>(entnidad);
                }

                var codSeleccionados = new List<int>();
                foreach (var codigos in this.SelectedItem.Conceptos.Select(cs => cs.CodigoConceptoSalarial).Where(c => !string.IsNullOrEmpty(c)))
                {
                    codSeleccionados.Add(int.Parse(codigos));
                }

                // Pay items already linked to the plan are left out, so each item can be linked
                // only once. Codes are stored as strings on the link and as ints on the pay item,
                // so every non-empty linked code must parse as an integer or this getter throws.
                var noSeleccionados = entnidad.Where(cs => !codSeleccionados.Contains(cs.Codigo)).ToList();
                // The selected row's own pay item is added back, so the grid's current value is
                // still in its list. For example, with linked codes "10" and "20" and the selected
                // row on "20", the filter drops 10 and 20 and this step restores 20. If the master
                // list has no item with that code, FirstOrDefault adds null.
                if (this.SelectedConceptoSalarial != null && !string.IsNullOrEmpty(this.SelectedConceptoSalarial.CodigoConceptoSalarial) && noSeleccionados.Where(cs => cs.Codigo == int.Parse(this.SelectedConceptoSalarial.CodigoConceptoSalarial)).Count() == 0)
                {
                    var cod = int.Parse(this.SelectedConceptoSalarial.CodigoConceptoSalarial);
                    noSeleccionados.Add(entnidad.Where(cs => cs.Codigo == cod).FirstOrDefault());
                }

                return new ObservableCollection<ConceptoSalarialDto>(noSeleccionados);
            }
        }

        /// <summary>
        /// The dictionary is fetched from the agreement service again on every read.
        /// </summary>
        public Dictionary<ClaveCalculoConceptoSalarial, string> ClavesCalculoConceptosSalariales
        {
            get { return ConvenioService.GetClavesCalculoConceptoSalarial(); }
        }

        public Dictionary<TipoAportacionPlanPensionEnum, string> TiposAportacionSeleccionable => EnumExtensions.GetTranslatedValues<TipoAportacionPlanPensionEnum>(true);

        public Dictionary<T100Enum, string> EntidadesGestoras => EnumExtensions.GetTranslatedValues<T100Enum>(true);
        public Dictionary<TipoPlanPensionEnum, string> Tipos => EnumExtensions.GetTranslatedValues<TipoPlanPensionEnum>(true);

        /// <summary>
        /// The setter notifies only when a different list reference is assigned.
        /// </summary>
        public IList<FormulaDto> Formulas { get { return this.formulas; } set { if (value != this.formulas) { this.formulas = value; this.NotifyOfPropertyChange(() => Formulas); } } }

        #endregion

        #region Overrides

        /// <summary>
        /// Rows whose ConceptoSalarial is null pass this check, and only rows with a pay item whose
        /// Codigo is 0 block the save. Otherwise the decision is left to the base check.
        /// </summary>
        protected override bool CheckBeforeSave()
        {
            if (SelectedItem.Conceptos != null)
            {
                if (SelectedItem.Conceptos.Any(x => x.ConceptoSalarial != null && x.ConceptoSalarial.Codigo == 0))
                {
                    DisplayMessagesHelper.ShowMessageBoxError("Error", "No pueden existir conceptos con código 0");
                    return false;
                }
            }

            return base.CheckBeforeSave();
        }

        #endregion

        #region Public methods

        public void EditConceptosSalarialesAsociados()
        {
            // ParameterOverride matches these strings to constructor parameter names of the
            // resolved type, so renaming those parameters breaks the injection. The plan's link
            // list and the current selection are handed to the dialog.
            var vm = ContainerBootstrapper.Resolve<IEditConceptosSalarialesAsociadosPlanPensionViewModel>(
               new ParameterOverride("selectableConceptos", this.SelectedItem.Conceptos),
               new ParameterOverride("conceptoSalarial", this.SelectedConceptoSalarial),
               new ParameterOverride("conceptosSalarialesService", this.ConceptosSalarialesService));
            this.WindowManager.ShowDialog(vm);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// TiposAportacionSeleccionable is notified too, so controls bound to it re-read it
        /// together with the pay-item list.
        /// </summary>
        void SelectableConceptosSalarialesChanged()
        {
            NotifyOfPropertyChange(() => ConceptosSalarialesSeleccionables);
            NotifyOfPropertyChange(() => TiposAportacionSeleccionable);
        }

        /// <summary>
        /// Fills the ConceptoSalarial cell of the grid's new row from the new-item row data. When
        /// that data is not a ConceptoSalarialPlanPensionDto, the value comes from a freshly
        /// created DTO instead.
        /// </summary>
        public void NewConceptoSalarial(InitNewRowEventArgs args)
        {
            ConceptoSalarialPlanPensionDto row = (((RoutedEventArgs)args).Source as TableView).NewItemRowData.Row as ConceptoSalarialPlanPensionDto;
            if (row == null)
            {
                row = new ConceptoSalarialPlanPensionDto();
            }

            (((RoutedEventArgs)args).Source as TableView).Grid.SetCellValue(args.RowHandle, "ConceptoSalarial", row.ConceptoSalarial);
        }

        /// <summary>
        /// Does nothing once formulas are loaded. The WatchTaskAsync wrapper reports completion
        /// through OnTaskCompleted, and that event raises the Formulas notification.
        /// </summary>
        public void LoadFormulas()
        {
            if (this.formulas == null)
            {
                WatchTaskAsync<object> task = new WatchTaskAsync<object>(this.InternalLoadFormulas());
                task.OnTaskCompleted += OnLoadTaskFormulasCompleted;
            }
        }

        private async Task<object> InternalLoadFormulas()
        {
            // The field is written directly, bypassing the property setter, so no notification
            // fires here; the completion handler raises it instead.
            return await Task.Run(() => this.formulas = this.FormulaService.GetAll());
        }

        private void OnLoadTaskFormulasCompleted(object source, EventArgs e)
        {
            this.NotifyOfPropertyChange(() => Formulas);
        }

        #endregion

        /// <summary>
        /// An explicit interface implementation that reads and writes the inherited
        /// EditDisabledByPermissions flag.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get => this.EditDisabledByPermissions;
            set => this.EditDisabledByPermissions = value;
        }
    }
}
