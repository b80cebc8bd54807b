/*
 * Provides a master list view model that opens and manages one detail edit tab for its rows. New,
 * Edit, duplicate and Enter messages all run through OpenDetail, which first loads a TDto under a
 * full splash lock. If the detail tab already exists, ChangeSelectedItem swaps the record shown in
 * it. Otherwise a new edit view model is resolved from the Unity container and activated. The
 * detail tab is found through Conductor by SonScreenKey. The instance subscribes to the event
 * aggregator in OnInitialize and unsubscribes in OnCustomClose, so its Handle methods only receive
 * messages between those two calls.
 */
using System;
using System.Threading.Tasks;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using Unity;
using Unity.Resolution;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Messages.Operations;

namespace Ralrolio.Core.Presentation.BaseViewModel.List
{
    public abstract class BaseListMasterDetailViewModel<TDto, TListDto, TEditViewModel> : BaseListViewModel<TDto, TListDto>,
       IListMasterDetailViewModel<TListDto, TEditViewModel>, IHandle<OnEnterMessage>
            where TDto : BaseDto, new()
            where TListDto : BaseDto, new()
            where TEditViewModel : DXDockingScreen
    {
        public BaseListMasterDetailViewModel(IBaseService<TDto, TListDto> service, IEventAggregator eventAggregator, ILayoutService layoutService) : base(service, eventAggregator, layoutService)
        {
            Precarga();
        }

        /// <summary>
        /// Identificador de la pantalla de Detalle.
        /// </summary>
        public virtual string SonScreenKey
        {
            get
            {
                // The key is the full type name of TEditViewModel, so each master type has at most
                // one detail tab under that key.
                return typeof(TEditViewModel).ToString();
            }
        }

        /// <summary>
        /// Se elige el primer registro de la maestra para hacer el cache de información del detalle
        /// Se realiza en un Thread aparte
        /// </summary>
        protected virtual void Precarga()
        {
            // Runs on a thread-pool task started from the constructor. It fetches the first id and
            // loads that record, but the loaded dto is not kept here. Any exception ends the task
            // without being reported.
            Task.Run(() =>
            {
                try
                {
                    if (Service != null)
                    {
                        int firstId = Service.GetFirstId();
                        if (firstId > 0)
                        {
                            TDto dto = Service.GetById(firstId);
                        }
                    }
                }
                catch (Exception) { }
            });
        }

        /// <summary>
        /// Indica si el detalle no se debe visualizar por razones de permisos (ApplicationCrudPermissions y RolCrudPermissions)
        /// </summary>
        private bool? detailDisabledByPermissions;
        public bool DetailDisabledByPermissions
        {
            get
            {
                // Edit view models that don't implement IEditPermissionRestriction never disable
                // the detail. For those, no container resolution takes place.
                if (!typeof(IEditPermissionRestriction).IsAssignableFrom(typeof(TEditViewModel)))
                    return false;

                // Computed only on the first read and cached afterwards. The property changed
                // notification is therefore raised once, from inside the getter.
                if (!detailDisabledByPermissions.HasValue)
                {
                    try
                    {
                        // Resolves a throwaway edit view model with id 0, only so its restrictions
                        // can be checked.
                        BaseEditViewModel<TDto, TListDto> editVM = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(TEditViewModel).Name, new ParameterOverride("id", 0)) as BaseEditViewModel<TDto, TListDto>;
                        var restrictionChecker = ContainerBootstrapper.Resolve<IRestrictersChecker>();
                        detailDisabledByPermissions = restrictionChecker.CheckRestrictions(editVM, true).Success;
                    }
                    catch (ResolutionFailedException resolutionFailed)
                    {
                        LoggerManager.GetLogger<BaseListMasterDetailViewModel<TDto, TListDto, TEditViewModel>>().Fatal(resolutionFailed.Message, resolutionFailed);
                        // If the edit view model cannot be resolved, the failure is logged as
                        // fatal and the detail is treated as disabled.
                        detailDisabledByPermissions = true;
                    }
                    NotifyOfPropertyChange("DetailDisabledByPermissions");
                }

                return detailDisabledByPermissions.Value;
            }
        }

        public override void New()
        {
            // The new dto does not come from a list row, so it goes straight to the TDto overload
            // of OpenDetail.
            TDto dtoNew = (TDto)this.RunWithLoading(() => NewDto(), SplashScreenLock.Full);
            OpenDetail(dtoNew);
        }

        /// <summary>
        /// Blocks deleting the record that the open detail tab is showing. Example: if the detail
        /// shows Id 7, deleting Id 9 proceeds, but deleting Id 7 shows the error and brings the
        /// detail tab to the front. A detail with no selected item also blocks the delete. If the
        /// open screen is not a BaseViewModel&lt;TDto, TListDto&gt;, nothing happens.
        /// </summary>
        protected override void Delete(BaseDto dto, bool security = false)
        {
            //If the detail screen is opened
            IScreen screen = GetSonScreen();
            if (screen == null)
            {
                base.Delete(dto, security);
            }
            else if (screen is BaseViewModel<TDto, TListDto>)
            {
                BaseViewModel<TDto, TListDto> editViewModel = (screen as BaseViewModel<TDto, TListDto>);

                // Si no esta viendo en el detalle el registro que queremos borrar se deja borrar
                if (editViewModel.SelectedItem != null && editViewModel.SelectedItem.Id != dto.Id)
                {
                    base.Delete(dto, security);
                }
                else
                {
                    DXMessageBox.Show(string.Format(ResourceProviderFactory.TranslateLabel("DeleteDetailAlreadyOpened"), dto), "Error");
                    Conductor.ActivateItem(screen);
                }
            }
        }

        protected virtual TDto NewDto()
        {
            return Service.NewDto();
        }

        public override void Edit()
        {
            if (SelectedItem == null)
                return;

            OpenDetail(SelectedItem);
        }
    
        public override void Handle(DuplicateDtoMessage message)
        {
            // Only messages carrying this list's row type are handled. The service clones by id,
            // and the clone is shown in the detail tab like any other record.
            if (message.Dto != null && message.Dto is TListDto)
            {
                TDto dtoClone = (TDto)this.RunWithLoading(() => Service.Clone(((TListDto)message.Dto).Id), SplashScreenLock.Full);
                    
                OpenDetail(dtoClone);
            }
        }

        public void Handle(OnEnterMessage message)
        {
            // The Handled flag stops later subscribers from also opening a detail for the same
            // Enter press.
            if (message.Dto != null && message.Dto is TListDto && !message.Handled)
            {
                OpenDetail((TListDto)message.Dto);

                message.Handled = true;
            }
        }

        public virtual void OpenDetail(TListDto currentItem)
        {
            // Open EditView
            TDto dto = (TDto)this.RunWithLoading(() => GetDetailDto(currentItem), SplashScreenLock.Full);
            OpenDetail(dto);
        }

        protected virtual TDto GetDetailDto(TListDto currentItem)
        {
            TDto detailDto;

            // Rows flagged as new have no stored record to fetch, so a fresh dto comes from the
            // service instead.
            if (!currentItem.IsNew)
            {
                detailDto = Service.GetById(currentItem.Id);
            }
            else
            {
                detailDto = Service.NewDto();
            }
            return detailDto;
        }
  
        /// <summary>
        /// Reuses the existing detail tab when there is one, so the master never opens a second
        /// detail.
        /// </summary>
        protected void OpenDetail(TDto detailDto)
        {
            // If detail is already opened
            IScreen dxScreen = GetSonScreen();
            if (dxScreen != null) 
            {
           
                ChangeSelectedItem(dxScreen, detailDto);
            }
            else
            {
                OpenEditViewModel(detailDto);
            }
        }

        /// <summary>
        /// Devuelve la ventana de Detalle
        /// </summary>
        /// <returns></returns>
        protected IScreen GetSonScreen()
        {
            if (Conductor == null)
            {
                return null;
            }

            // With no conductor there is no tab to find, and callers treat the null as "detail not
            // open".
            return Conductor.GetScreenByKey(SonScreenKey);
        }

        protected void ChangeSelectedItem(IScreen dxScreen, TDto detailDto)
        {
            BaseEditViewModel<TDto, TListDto> editViewModel = dxScreen as BaseEditViewModel<TDto, TListDto>;

            // The tab under SonScreenKey must be a BaseEditViewModel of the same dto types,
            // otherwise switching records is refused with an exception.
            if (editViewModel == null)
            {
                throw new InvalidOperationException("El ViewModel no es del tipo correcto y no se puede abrir la pestaña");
            }

            // The tab is activated before the dirty check, so the user sees the pending changes
            // while being asked.
            Conductor.ActivateItem(editViewModel);

            // If the user keeps the unsaved changes, the current record stays in the detail and
            // the new one is dropped.
            if (editViewModel.IsDirty && !editViewModel.AskCancelChanges())
                return;

            editViewModel.SelectedItem = detailDto;

            RefreshView(editViewModel, detailDto);
        }

        /// <summary>
        /// Hook called after the detail's selected item changes. It is empty here.
        /// </summary>
        protected virtual void RefreshView(BaseEditViewModel<TDto, TListDto> editViewModel, TDto detailDto)
        {
        }

        protected void OpenEditViewModel(TDto detailDto)
        {
            BaseEditViewModel<TDto, TListDto> editViewModel = (BaseEditViewModel<TDto, TListDto>)this.RunWithLoading(() => ResolveEditViewModel(detailDto), SplashScreenLock.Full);

            // The close action is set before activation, so the tab already has it when it becomes
            // active.
            editViewModel.SetCloseAction(CloseAction);

            // Without a conductor the resolved view model is built but never shown.
            if (Conductor != null) Conductor.ActivateItem(editViewModel);
        }

        /// <summary>
        /// Empty override that doesn't call the base implementation.
        /// </summary>
        protected override void OnActivate()
        {

        }

        /// <summary>
        /// Empty override that doesn't call the base implementation.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            EventAggregator.Subscribe(this);
        }

        public override void OnCustomClose()
        {
            base.OnCustomClose();            
            EventAggregator.Unsubscribe(this);
        }

        protected virtual BaseEditViewModel<TDto, TListDto> ResolveEditViewModel(TDto detailDto)
        {
            // Uses the named registration keyed by the simple type name of TEditViewModel, and
            // passes the dto to the "currentItem" constructor parameter.
            return ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(TEditViewModel).Name, new ParameterOverride("currentItem", detailDto)) as BaseEditViewModel<TDto, TListDto>;
        }
    }

    /// <summary>
    /// Variant for screens where the list rows and the detail use the same dto type.
    /// </summary>
    public abstract class BaseListMasterDetailViewModel<TDto, TEditViewModel> : BaseListMasterDetailViewModel<TDto, TDto, TEditViewModel>
            where TDto : BaseDto, new()
            where TEditViewModel : DXDockingScreen
    {
        protected BaseListMasterDetailViewModel(IBaseService<TDto> service, IEventAggregator eventAggregator, ILayoutService layoutService) : base(service, eventAggregator, layoutService)
        {
        }
    }
}
