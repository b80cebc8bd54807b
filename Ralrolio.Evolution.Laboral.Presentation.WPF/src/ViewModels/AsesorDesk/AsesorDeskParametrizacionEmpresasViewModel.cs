/*
 * Lists the companies that can receive an advisor-desk parameterization and lets the user tick
 * them, filter them, save them or give them the generic setup. The constructor loads the list at
 * once through the parameterization service. The grid's filter events keep EmpresasFiltradas in
 * step, so SelectAll only changes the rows that are visible. Save and AplicarParametrizacion both
 * run Validate first and act only on ticked rows. Other actions open a per-company edit dialog, a
 * concept assignment dialog, or the generic parameterization screen as a docked tab, which is
 * reused when it is already open.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Restrictions;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.AsesorDesk
{
    [AccessPermissionRestriction("AccesoAsesorDeskParametrizacionEmpresas")]
    [EditPermissionRestriction("CrudAsesorDeskParametrizacionEmpresas")]
    public class AsesorDeskParametrizacionEmpresasViewModel : BaseViewModel<ParametrizacionAsesorDeskDto, ParametrizacionAsesorDeskDto>, IHandle<ContextualMenuSelectedItemMessage>, IRestriction, IAsesorDeskRestriction
    {
        private ObservableCollection<EmpresaLaboralParametrizacionListDto> empresas;
        private EmpresaLaboralParametrizacionListDto selectedEmpresa;
        private ObservableCollection<EmpresaLaboralParametrizacionListDto> empresasFiltradas;
        private bool selectAll;
        private ICommand saveCommand;

        public AsesorDeskParametrizacionEmpresasViewModel(IParametrizacionAsesorDeskService asesorDeskParametrizacionService, IAsesorDeskService asesorDeskService,
                                             IWindowManager windowManager, IEventAggregator eventAggregator)
            : base(asesorDeskParametrizacionService, eventAggregator)
        {
            // The services are assigned before LoadEmpresas runs, because loading reads
            // ParametrizacionService.
            this.ParametrizacionService = asesorDeskParametrizacionService;
            this.AsesorDeskService = asesorDeskService;
            this.WindowManager = windowManager;

            this.LoadEmpresas();
        }

        /// <summary>
        /// Replaces the whole collection with what the service returns, under a full-screen loading
        /// lock. Change tracking is switched on only when the list has rows, so an empty result is
        /// loaded without it. Save calls this again, so after saving, the rows and their ticks come
        /// from the service's data.
        /// </summary>
        private void LoadEmpresas()
        {
            this.RunWithLoading(() =>
            {
                this.Empresas = new ObservableCollection<EmpresaLaboralParametrizacionListDto>(this.ParametrizacionService.GetEmpresas());

                if (Empresas != null && Empresas.Count > 0)
                {
                    this.EnableItemsChangeTracking(this.Empresas);
                }
            }, SplashScreenLock.Full);
        }

        private IWindowManager WindowManager { get; set; }
        private IParametrizacionAsesorDeskService ParametrizacionService { get; set; }
        private IAsesorDeskService AsesorDeskService { get; set; }

        public ObservableCollection<EmpresaLaboralParametrizacionListDto> Empresas
        {
            get
            {
                return this.empresas;
            }
            set
            {
                if (value != this.empresas)
                {
                    this.empresas = value;
                    this.NotifyOfPropertyChange("Empresas");
                }
            }
        }

        public EmpresaLaboralParametrizacionListDto SelectedEmpresa
        {
            get
            {
                return this.selectedEmpresa;
            }
            set
            {
                if (value != this.selectedEmpresa)
                {
                    this.selectedEmpresa = value;
                    this.NotifyOfPropertyChange("SelectedEmpresa");
                }
            }
        }

        /// <summary>
        /// Holds the rows the grid currently shows after its filter. While it is null, SelectAll
        /// treats every row as visible.
        /// </summary>
        public ObservableCollection<EmpresaLaboralParametrizacionListDto> EmpresasFiltradas
        {
            get { return this.empresasFiltradas; }
            set
            {
                this.empresasFiltradas = value;
                this.NotifyOfPropertyChange("EmpresasFiltradas");
            }
        }

        /// <summary>
        /// Runs only when the value really changes, and then ticks or unticks the filtered rows.
        /// Example: with 5 companies and a filter that leaves 2 visible, setting true ticks only
        /// those 2.
        /// </summary>
        public bool SelectAll
        {
            get { return this.selectAll; }
            set
            {
                if (this.selectAll != value)
                {
                    this.selectAll = value;
                    this.NotifyOfPropertyChange("SelectAll");
                    if (this.Empresas != null)
                    {
                        this.SetIsSelectedByFilter(this.Empresas, this.EmpresasFiltradas, value);
                    };
                }
            }
        }

        /// <summary>
        /// Passes only when at least one company is ticked; otherwise it shows an exclamation box
        /// and returns false. A null list counts as nothing ticked.
        /// </summary>
        public override bool Validate()
        {
            if (this.Empresas == null || this.Empresas.Where(x => x.IsSelected).Count() == 0)
            {
                Ralrolio.Core.Presentation.Helpers.DisplayMessagesHelper.ShowMessageBox(Labels.Error,
                    Labels.SeleccioneAlMenosUnaEmpresa,
                    MessageBoxImage.Exclamation);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the ticked companies are sent to the service, and the list is reloaded afterwards.
        /// The method returns true in both branches, so when validation fails the message box is
        /// the only sign of it.
        /// </summary>
        public override bool Save()
        {
            if (this.Validate())
            {
                this.RunWithLoading(() =>
                {
                    this.ParametrizacionService.SaveEmpresas(Empresas.Where(x => x.IsSelected).ToList());
                    this.LoadEmpresas();
                }, SplashScreenLock.Full);
            }

            return true;
        }

        /// <summary>
        /// Fetches the generic parameterization once and puts that same returned object on every
        /// ticked company. Nothing is saved here; the change is stored only when Save runs.
        /// </summary>
        public void AplicarParametrizacion()
        {
            if (Validate())
            {
                var parametrizacionGenerica = this.ParametrizacionService.GetParametrizacionGenerica();

                foreach (var item in Empresas.Where(x => x.IsSelected).ToList())
                {
                    item.Parametrizacion = parametrizacionGenerica;
                }
            }
        }

        /// <summary>
        /// Needs SelectedEmpresa to be set. It picks the object to edit in one of three ways: a
        /// generic parameterization is cloned by its Id through the service, so the shared generic
        /// one is never edited in place; a missing one starts as a new empty DTO; a
        /// company-specific one is edited directly.
        /// </summary>
        public void AbrirParametrizacion(string a)
        {
            ParametrizacionAsesorDeskDto parametrizacion = null;

            if (this.SelectedEmpresa.Parametrizacion != null && this.SelectedEmpresa.Parametrizacion.IsGenerica) //Clonamos la Parametrizacion Generica
            {
                parametrizacion = this.ParametrizacionService.Clone(this.SelectedEmpresa.Parametrizacion.Id);
            }
            else if (this.SelectedEmpresa.Parametrizacion == null) //La empresa no tiene parametrizacion
            {
                parametrizacion = new ParametrizacionAsesorDeskDto();
            }
            else //La empresa ya tiene parametrizacion -> se le carga
            {
                parametrizacion = this.SelectedEmpresa.Parametrizacion;
            }


            // The named overrides must match the edit view model's constructor parameter names, or
            // the container cannot fill them.
            AsesorDeskParametrizacionEmpresaViewModel viewModel = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(AsesorDeskParametrizacionEmpresaViewModel).Name,
                                                                            new ParameterOverride("asesorDeskParametrizacionService", ParametrizacionService),
                                                                            new ParameterOverride("eventAggregator", this.EventAggregator),
                                                                            new ParameterOverride("currentItem", parametrizacion)) as AsesorDeskParametrizacionEmpresaViewModel;

            if (viewModel != null)
            {
                // ShowDialog blocks until the dialog closes, so the HasChanges check below sees
                // the result of the editing.
                this.WindowManager.ShowDialog(viewModel);
            }

            //En caso de modificar un valor, se notificia de cambios para refrescar UI
            if (parametrizacion != null && parametrizacion.HasChanges)
            {
                this.SelectedEmpresa.Parametrizacion = parametrizacion;
            }
        }

        public void OpenParametrizacionGenerica()
        {
            // Looks for an open screen by its key. When none is found, a new generic screen is
            // created; otherwise the one already open is brought to the front.
            var dxScreen = this.Conductor.GetScreenByKey("AsesorDeskParametrizacionGenericaViewModel");

            if (dxScreen == null)
            {
                this.OpenParametrizacionGenerica(dxScreen);
            }
            else
            {
                this.ChangeDetalleCentro(dxScreen);
            }
        }

        /// <summary>
        /// Only activates a screen that is already open, and throws a translated error when the
        /// screen found under the key is not the generic parameterization view model.
        /// </summary>
        private void ChangeDetalleCentro(IScreen dxScreen)
        {
            var viewModel = dxScreen as AsesorDeskParametrizacionGenericaViewModel;

            if (viewModel == null)
            {
                throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }

            this.Conductor.ActivateItem(viewModel);
        }

        /// <summary>
        /// Builds the generic screen from the container, gives it this screen's close action,
        /// activates it and subscribes this view model to the event aggregator so it receives later
        /// messages.
        /// </summary>
        private void OpenParametrizacionGenerica(IScreen dxScreen)
        {
            AsesorDeskParametrizacionGenericaViewModel viewModel = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(AsesorDeskParametrizacionGenericaViewModel).Name,
                                                                             new ParameterOverride("asesorDeskParametrizacionService", ParametrizacionService),
                                                                             new ParameterOverride("eventAggregator", this.EventAggregator)) as AsesorDeskParametrizacionGenericaViewModel;

            viewModel.SetCloseAction(this.CloseAction);

            this.Conductor.ActivateItem(viewModel);
            this.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// Collects the concepts of every agreement in every centre of the selected company into
        /// one flat list and passes it to the assignment dialog. Nothing happens when no company is
        /// selected.
        /// </summary>
        public void AbrirAsignacionConceptos(string a)
        {
            if (this.SelectedEmpresa != null)
            {
                var conceptos = this.SelectedEmpresa.Centros.SelectMany(x => x.Convenios).SelectMany(x => x.Conceptos).ToList();

                AsesorDeskAsignacionConceptosVariablesViewModel viewModel = 
                    ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(AsesorDeskAsignacionConceptosVariablesViewModel).Name,
                                                                             new ParameterOverride("asesorDeskParametrizacionService", ParametrizacionService),
                                                                             new ParameterOverride("eventAggregator", this.EventAggregator),
                                                                             new ParameterOverride("listConceptos", conceptos)) as AsesorDeskAsignacionConceptosVariablesViewModel;

                if (viewModel != null)
                {
                    this.WindowManager.ShowDialog(viewModel);
                }
            }
        }

        //Menu --------------------
        public new void Handle(ContextualMenuSelectedItemMessage message)
        {
            var menuItem = message.SelectedItem as ContextMenuOption;

            if (menuItem != null)
            {
                if(menuItem.Action == "AbrirParametrizacionGenerica")
                {
                    this.AbrirParametrizacionGenerica();
                }
            }
        }

        /// <summary>
        /// Reuses the generic screen registered under its type name, or creates one through
        /// OpenViewModel, then renames its tab and activates it.
        /// </summary>
        public void AbrirParametrizacionGenerica()
        {
            var viewModel = this.Conductor.GetScreenByKey(typeof(AsesorDeskParametrizacionGenericaViewModel).Name) as IScreen
                            ?? this.OpenViewModel<AsesorDeskParametrizacionGenericaViewModel>();

            var dxScreen = viewModel as AsesorDeskParametrizacionGenericaViewModel;
            dxScreen.DisplayName = Labels.GeneracionFicheroBases;

            if (dxScreen == null)
            {
                throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("ViewModelNoCorrecto"));
            }

            this.Conductor.ActivateItem(dxScreen);
        }

        /// <summary>
        /// Resolves a docked screen by its type name with no constructor overrides, then gives it
        /// this screen's close action, activates it and subscribes this view model to events, in
        /// the same order as OpenParametrizacionGenerica.
        /// </summary>
        private IScreen OpenViewModel<TView>() where TView : DXDockingScreen
        {
            var viewModel = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(TView).Name) as TView;
            viewModel.SetCloseAction(this.CloseAction);

            this.Conductor.ActivateItem(viewModel);
            base.EventAggregator.Subscribe(this);

            return viewModel;
        }

        /// <summary>
        /// A row is changed when there is no filtered list or when that exact object is in it; rows
        /// are compared by reference, not by their values. The filtered list is searched once for
        /// each row.
        /// </summary>
        public virtual void SetIsSelectedByFilter<TListDto>(ObservableCollection<TListDto> lista, ObservableCollection<TListDto> listaFiltrada, bool value) where TListDto : EmpresaLaboralParametrizacionListDto
        {
            foreach (var item in lista)
            {
                if (listaFiltrada == null || listaFiltrada.Any(x => x == item))
                {
                    item.IsSelected = value;
                }
            }
        }

        /// <summary>
        /// Casts the event source to a GridControl and rebuilds the visible-row list each time the
        /// user changes the grid filter.
        /// </summary>
        public void ListFilterChanged(RoutedEventArgs e)
        {
            this.EmpresasFiltradas = this.GetItemsFiltered<EmpresaLaboralParametrizacionListDto>((GridControl)e.Source);
        }

        /// <summary>
        /// Rebuilds the visible-row list when the grid is given a new items source, as happens
        /// after Save reloads the companies.
        /// </summary>
        public void ListItemsSourceChanged(ItemsSourceChangedEventArgs e)
        {
            this.EmpresasFiltradas = this.GetItemsFiltered<EmpresaLaboralParametrizacionListDto>(((GridControl)e.Source));
        }

        /// <summary>
        /// Created on first use and then reused; it runs Save, so the same validation applies.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (this.saveCommand == null)
                {
                    this.saveCommand = new RelayCommand(p => this.Save());
                }
                return this.saveCommand;
            }
        }
    }
}
