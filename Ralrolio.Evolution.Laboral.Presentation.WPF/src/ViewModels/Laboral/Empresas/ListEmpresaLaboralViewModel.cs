/*
 * Shows and edits labour companies in a permission-gated master-detail list. Reads of ItemsList
 * filter the company rows from a provider over the service, using two toggles and the current
 * user's selected company; setting either toggle raises a change notice for ItemsList so the view
 * reads it again. Opening a detail fetches or creates the DTO, attaches its main centro, and
 * resolves the edit screen from the Unity container. A saved edit screen assigns null to the list
 * when deactivated. Deleting a company with workers asks the user, then deletes without that
 * check. Tutorial titles in a context menu open or reuse one video screen.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Menu;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Exceptions.Empresa;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.VideoTutorial;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    [AccessPermissionRestriction("AccesoEmpresas")]
    [EditPermissionRestriction("CrudEmpresas")]
    public class ListEmpresaLaboralViewModel : BaseListMasterDetailViewModel<EmpresaLaboralDto, EmpresaLaboralListDto, EditEmpresaLaboralViewModel>,
        IListEmpresaLaboralViewModel, IEditPermissionRestriction
    {
        #region Campos
        /// <summary>
        /// Both toggles start false, so while a company is selected the list hides companies marked
        /// as de baja until one is switched on.
        /// </summary>
        private Boolean visualizarSoloCentrosDeEmpresaSeleccionada = false;
        private Boolean visualizarEmpresasConFechaDeBaja = false;
        #endregion
        #region Propiedades

        public IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }
        /// <summary>
        /// The setter also raises a notice for ItemsList because that getter depends on this value.
        /// </summary>
        public bool VisualizarSoloCentrosDeEmpresaSeleccionada
        {
            get
            {
                return visualizarSoloCentrosDeEmpresaSeleccionada;
            }
            set
            {
                visualizarSoloCentrosDeEmpresaSeleccionada = value;
                NotifyOfPropertyChange(() => VisualizarSoloCentrosDeEmpresaSeleccionada);
                NotifyOfPropertyChange(() => ItemsList);
            }
        }

        public bool VisualizarEmpresasConFechaDeBaja
        {
            get
            {
                return visualizarEmpresasConFechaDeBaja;
            }
            set
            {
                visualizarEmpresasConFechaDeBaja = value;
                NotifyOfPropertyChange(() => VisualizarEmpresasConFechaDeBaja);
                NotifyOfPropertyChange(() => ItemsList);
            }
        }


        /// <summary>
        /// With a selected company, the two toggles pick one of four filters. Only-centros on and
        /// de-baja off keeps rows whose Codigo equals the selected company's code. Only de-baja on
        /// returns the provider's list unfiltered. Both off drops rows marked de baja. Both on
        /// keeps rows that match the code or are de baja. The filtered branches return new
        /// collections, so adding to or removing from them does not change the provider's list.
        /// </summary>
        public override ObservableCollection<EmpresaLaboralListDto> ItemsList
        {
            get
            {
                // With no selected company, the toggles are ignored and every row is returned.
                if (RalrolioUserProvider.GetCurrentUser().SelectedEmpresa != null)
                {
                    String codigoEmpresa = RalrolioUserProvider.GetCurrentUser().SelectedEmpresa.Codigo;
                    if (VisualizarSoloCentrosDeEmpresaSeleccionada && !VisualizarEmpresasConFechaDeBaja)
                    {
                        return new ObservableCollection<EmpresaLaboralListDto>(ListViewModel.ItemsList.Where(t => t.Codigo.Equals(codigoEmpresa)).ToList());
                    }
                    else if (!VisualizarSoloCentrosDeEmpresaSeleccionada && VisualizarEmpresasConFechaDeBaja)
                    {
                        return ListViewModel.ItemsList;
                    }
                    else if (!VisualizarSoloCentrosDeEmpresaSeleccionada && !VisualizarEmpresasConFechaDeBaja)
                    {
                        return new ObservableCollection<EmpresaLaboralListDto>(ListViewModel.ItemsList.Where(t => !t.EstaLaEmpresaDeBaja).ToList());
                    }
                    else
                    {
                        return new ObservableCollection<EmpresaLaboralListDto>(ListViewModel.ItemsList.Where(t => t.Codigo.Equals(codigoEmpresa) || t.EstaLaEmpresaDeBaja).ToList());
                    }
                }
                else
                {
                    return ListViewModel.ItemsList;
                }
            }
            // Only the getter filters; an assigned value goes straight to the base property.
            set { base.ItemsList = value; }
        }
        #endregion

        #region Constructores
        public ListEmpresaLaboralViewModel(
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IEmpresaLaboralService service,
            IEventAggregator eventAggregator,
            ILayoutService layoutService) : base(service, eventAggregator, layoutService)
        {
            // The video menu entries are built here, so they exist before the view binds to them.
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            InitializeVideoItems();
        }
        #endregion
        #region Métodos Públicos
        #region Métodos Acciones
        /// <summary>
        /// Empty override: this screen does nothing on this message, and the selected company is
        /// only read again the next time ItemsList is read.
        /// </summary>
        public override void Handle(Core.Presentation.Messages.SelectedEmpresaChanged message) { }
        #endregion
        #endregion
        #region Métodos Sobrecargados
        /// <summary>
        /// Each access builds a new provider over the current Service.
        /// </summary>
        protected override IListViewModelProvider<EmpresaLaboralListDto> ListViewModel
        {
            get
            {
                return new ListViewModelProvider<EmpresaLaboralDto, EmpresaLaboralListDto>(Service);
            }
        }

        /// <summary>
        /// The centro is set on the DTO first and is also passed as the "selectedCentro" override,
        /// so the screen gets the same object both ways. The screen is resolved by the edit view
        /// model's type name and cast to the base edit type.
        /// </summary>
        protected override BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto> ResolveEditViewModel(EmpresaLaboralDto detailDto)
        {
            CentroDto selectedCentro = GetSelectedCentro(detailDto);
            detailDto.SelectedCentro = selectedCentro;
            var screen = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(EditEmpresaLaboralViewModel).Name,
                new ParameterOverride("currentItem", detailDto),
                 new ParameterOverride("selectedCentro", selectedCentro)
                ) as BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>;
            // Hooking Deactivated lets a saved edit update the list when the screen closes; see
            // pantalla_Deactivated.
            screen.Deactivated += pantalla_Deactivated;
            screen.SetCloseAction(CloseAction);
            return screen;
        }

        /// <summary>
        /// The base delete is always called with security true, whatever is passed in. If the
        /// service reports that the company has workers, the user is asked to confirm. On yes, the
        /// service deletes by Id without checking workers. This needs dto to be a
        /// BaseDtoWithTypeId&lt;Int32&gt;.
        /// </summary>
        protected override void Delete(BaseDto dto, bool security = false)
        {
            try
            {
                base.Delete(dto, true);
            }
            catch (EmpresaHasTrabajadoresException)
            {
                if (DisplayMessagesHelper.ShowMessageConfirmation(
                       String.Format(Dialogs.EmpresaHasTrabajadoresBody, dto), String.Format(Dialogs.EmpresaHasTrabajadoresTitle, dto)))
                {

                    try
                    {
                        RunBackgroundTaskWithLoading(() =>
                        {
                            ((IEmpresaLaboralService)Service).DeleteWithoutValidatingTrabajadores(((Core.Application.Dto.Base.BaseDtoWithTypeId<Int32>)dto).Id);
                        });
                    }
                    catch (Exception ex2)
                    {
                        // An error from the second delete is shown to the user, so it does not
                        // reach the caller.
                        DisplayMessagesHelper.ShowMessageBoxError(ex2);
                    }
                }

            }
            // Reloads the items after a normal delete and after the workers case, even when the
            // user declines. Any other exception from the base delete skips this reload.
            GetItems();
        }

        /// <summary>
        /// Both the edit screen's SelectedItem and its own SelectedCentro get the centro before the
        /// base refresh, keeping the two in step.
        /// </summary>
        protected override void RefreshView(BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto> editViewModel, EmpresaLaboralDto detailDto)
        {
            CentroDto selectedCentro = GetSelectedCentro(detailDto);
            ((IEditEmpresaLaboralViewModel)editViewModel).SelectedItem.SelectedCentro = selectedCentro;
            ((EditEmpresaLaboralViewModel)editViewModel).SelectedCentro = selectedCentro;
            base.RefreshView(editViewModel, detailDto);
        }

        protected override EmpresaLaboralDto GetDetailDto(EmpresaLaboralListDto currentItem)
        {
            EmpresaLaboralDto dto;
            // Existing rows are loaded by their list DTO. New rows get a fresh DTO from the
            // service.
            if (!currentItem.IsNew)
            {
                dto = ((IEmpresaLaboralService)Service).GetByListDto((EmpresaLaboralListDto)currentItem);
            }
            else
            {
                dto = Service.NewDto();
            }

            return dto;
        }

        /// <summary>
        /// Returns null for a null DTO. A new DTO with no centro gets one created by the service. A
        /// new DTO with a centro has that centro marked as main and reused. An existing DTO returns
        /// whatever centro it carries, which may be null.
        /// </summary>
        private CentroDto GetSelectedCentro(EmpresaLaboralDto detailDto)
        {
            if (detailDto == null)
                return null;
            if (detailDto.IsNew && detailDto.SelectedCentro == null)
            {
                return ((IEmpresaLaboralService)Service).NewMainCentro(detailDto);
            }
            else if (detailDto.IsNew && detailDto.SelectedCentro != null)
            {
                detailDto.SelectedCentro.IsMainCentro = true;
                return detailDto.SelectedCentro;
            }
            else
            {
                return detailDto.SelectedCentro;
            }
        }

        private void pantalla_Deactivated(object sender, DeactivationEventArgs e)
        {
            var pantalla = sender as EditEmpresaLaboralViewModel;
            // Only a deactivated edit screen whose Guardado flag is true assigns null to the list.
            // Closing without saving leaves the list as it is.
            if (pantalla != null && pantalla.Guardado)
            {
                RunWithLoading<ObservableCollection<EmpresaLaboralListDto>>(() =>
                {
                    ItemsList = null;
                    // The null return only meets the generic signature of RunWithLoading.
                    return null;
                }
              );
            }
        }
        #endregion
        #region Gestión del control ContextMenu

        private void InitializeVideoItems()
        {
            // Five translated titles; they become the entries of the screen's video context menu.
            VideoItems = new List<ContextMenuOption>
            {
                new ContextMenuOption{Title = ResourceProviderFactory.TranslateLabel("CreacionEmpresa")},
                new ContextMenuOption{Title = ResourceProviderFactory.TranslateLabel("CreacionEliminacionCentro")},
                new ContextMenuOption{Title = ResourceProviderFactory.TranslateLabel("DefinicionAntiguedad")},
                new ContextMenuOption{Title = ResourceProviderFactory.TranslateLabel("DefinicionGarantiasIT")},
                new ContextMenuOption{Title = ResourceProviderFactory.TranslateLabel("DefinicionPagasExtra")}
            };
        }

        public override void OpenVideoTutorial(string title)
        {
            // An open tutorial screen is looked up by the view model's type name and reused, so
            // repeated calls do not stack new screens.
            var screen = Conductor.GetScreenByKey(nameof(VideoTutorialViewModel));
            VideoTutorialViewModel vm = null;
            if (screen == null)
            {
                // The resolved screen gets the title and opens its link; here it is not added to
                // the Conductor.
                vm = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(VideoTutorialViewModel).Name) as VideoTutorialViewModel;
                vm.DisplayName = title;
                vm.AbrirLink();
            }
            else
            {
                vm = screen as VideoTutorialViewModel;
                // If the screen found under that key is not a VideoTutorialViewModel, nothing
                // happens.
                if (vm != null)
                {
                    vm.DisplayName = title;
                    vm.AbrirLink();
                }
            }
            return;

        }
        #endregion

        #region métodos implícitos IAccessPermissionRestriction e IEditPermissionRestriction

        /// <summary>
        /// The explicit interface member reads and writes the base class's
        /// EditDisabledByPermissions, so both views of the flag share one value.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get => base.EditDisabledByPermissions;
            set => base.EditDisabledByPermissions = value;
        }

        #endregion
    }
}
