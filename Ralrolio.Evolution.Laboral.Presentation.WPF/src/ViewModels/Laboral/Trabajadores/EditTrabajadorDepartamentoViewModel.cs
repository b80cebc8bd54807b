/*
 * Backs the departments tab of a worker's record. It lists the departments of the record's work
 * centre, which are loaded lazily through the service. It also watches every department associated
 * with the record, so that an edit to any of them marks the record as changed. Construction starts
 * a background reload that only clears the cached list and then raises a change for Departamentos,
 * which makes bindings read the getter again and fetch from the service. Rows already in the
 * record are hooked at start-up, and later ones are hooked from CollectionChanged or from the
 * grid's new-row event. Each hooked row reports back through OnPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq.Expressions;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Threading.Tasks;
using Ralrolio.Core.Presentation.Helpers;
using Caliburn.Micro;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;
using Ralrolio.Core.Infraestructure.Utils;
using DevExpress.Xpf.Grid;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class EditTrabajadorDepartamentoViewModel : ToolbarEmptyViewModel, IEditTrabajadorDepartamentoViewModel
    {
        /// <summary>
        /// Cache behind Departamentos; null means "not loaded", and the getter refills it from the
        /// service on the next read.
        /// </summary>
        private IList<DepartamentoDto> departamentos;

        /// <summary>
        /// SelectedFicha must be assigned before InitializeViewModel runs, because that method
        /// iterates and subscribes to SelectedFicha.Departamentos.
        /// </summary>
        public EditTrabajadorDepartamentoViewModel(ITrabajadorService trabajadorService, FichaDto selectedFicha)
        {
            SelectedFicha = selectedFicha;

            TrabajadorService = trabajadorService;

            InitializeViewModel();
        }
        /// <summary>
        /// The getter always returns the fixed Departamentos label; the setter only forwards to the
        /// base.
        /// </summary>
        public override string DisplayName
        {
            get { return Labels.Departamentos; }
            set
            {
                base.DisplayName = value;
            }
        }

        #region Methods
        private void InitializeViewModel()
        {
            // Started on a thread-pool task and not awaited, so the constructor returns before the
            // reload completes.
            Task.Run(() => LoadDepartamentos());

            // Rows already present are hooked here because CollectionChanged only reports items
            // added after the subscription.
            foreach (DepartamentoAsociadoDto departamento in SelectedFicha.Departamentos)
            {
                InitDepartamentoAsociado(departamento);
            }

            SelectedFicha.Departamentos.CollectionChanged += DepartamentosCollectionChanged;
        }
        #endregion

        #region Properties
        public ITrabajadorService TrabajadorService { get; set; }

        public FichaDto SelectedFicha { get; set; }

        public DepartamentoAsociadoDto SelectedDepartamento { get; set; }
        #endregion

        #region Data

        public IList<DepartamentoDto> Departamentos
        {
            get
            {
                // With no work centre in the identification data the list is a new empty one;
                // otherwise the service is asked for the departments of the centre's Id.
                if (departamentos == null)
                {
                    departamentos = SelectedFicha.DatosIdentificacion.CentroTrabajo != null
                        ? TrabajadorService.GetDepartamentos(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id)
                        : new List<DepartamentoDto>();
                }

                return departamentos;
            }
            set
            {
                // Reference comparison: assigning the same list instance raises no notification.
                if (departamentos == value) return;

                departamentos = value;
                NotifyOfPropertyChange(() => Departamentos);

            }
        }

        public async Task LoadDepartamentos()
        {
            // WatchTaskAsync raises OnTaskCompleted once the reload ends; the reload only nulls
            // the cache, so the real fetch happens when a binding reads Departamentos after that
            // notification.
            new WatchTaskAsync<bool>(Task.Run(() => InternalLoadDepartamentos()))
                .OnTaskCompleted += OnLoadPoblacionesTaskCompleted;
        }

        /// <summary>
        /// Virtual so a subclass can extend the reload; it returns true once the cache has been
        /// cleared.
        /// </summary>
        protected virtual async Task<bool> InternalLoadDepartamentos()
        {
            await InternalLoadingDepartamentos();

            return true;
        }

        public async Task InternalLoadingDepartamentos()
        {
            departamentos = null;
        }

        /// <summary>
        /// Arguments are ignored; the notification alone makes bindings call the lazy getter.
        /// </summary>
        private void OnLoadPoblacionesTaskCompleted(bool source, EventArgs eventArgs)
        {
            NotifyOfPropertyChange(() => Departamentos);
        }
        #endregion

        #region Eventos

        private void DepartamentosCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are handled; removals, resets and moves arrive without NewItems and
            // return here.
            if (e == null || e.NewItems == null) return;

            foreach (var item in e.NewItems)
            {
                InitDepartamentoAsociado((DepartamentoAsociadoDto)item);

                // When several items arrive in one event, the last one ends up selected.
                SelectedDepartamento = (DepartamentoAsociadoDto)item;
            }
        }

        /// <summary>
        /// Uses the object the TableView holds for its new-item row when it is a
        /// DepartamentoAsociadoDto; otherwise it takes a fresh one from the service. It then hooks
        /// that object, marks the event handled and selects it.
        /// </summary>
        public void NewDepartamento(InitNewRowEventArgs args)
        {
            var tableView = (TableView)args.Source;

            var departamento = tableView.NewItemRowData.Row as DepartamentoAsociadoDto;

            // ReSharper disable once UseNullPropagation
            if (departamento == null)
            {
                departamento = TrabajadorService.NewDepartamentoAsociadoDto();
            }

            InitDepartamentoAsociado(departamento);

            args.Handled = true;

            SelectedDepartamento = departamento;

        }


        protected void InitDepartamentoAsociado(DepartamentoAsociadoDto departamento)
        {
            // Registers OnPropertyChanged as the row's change callback, so edits to any hooked
            // department reach the record.
            departamento.SetPropertyChanged(OnPropertyChanged);
        }
        #endregion

        #region Eventos

        /// <summary>
        /// Any property change on a hooked department flags the whole record as changed and
        /// re-raises DisplayName.
        /// </summary>
        public virtual void OnPropertyChanged(object changed, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            NotifyOfPropertyChange(() => DisplayName);

            SelectedFicha.SetHasChanges(true);
        }

        #endregion

    }
}
