using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Listeners.Criteria;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Caliburn.Micro;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;

namespace Ralrolio.Core.Presentation.BaseViewModel
{
    public abstract partial class BaseViewModel<TDto, TListDto> : DXDockingScreen, IPropertyChangedViewModel, ICriteriaViewModel, IDisposable, IHandle<DeleteDtoMessage>, IHandle<SelectedEmpresaChanged>
    where TDto : Application.Dto.Base.BaseDto, new() where TListDto : Application.Dto.Base.BaseDto, new() {
        //Fields
        protected TDto selectedItem;
        /// <summary>
        /// Base for docked edit screens: it tracks unsaved changes on SelectedItem, builds grid
        /// filters from it, confirms deletions and reacts when the company changes.
        /// </summary>
        private bool isDisabled;
        private bool selectedItemDeleted;
        private IBaseService<TDto, TListDto> service;
        private ILayoutService layoutService;
        private IEventAggregator eventAggregator;

        internal readonly CriteriaViewModel criteriaViewModel = new CriteriaViewModel();
        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        //Constructor
        //Constructor without layout service
        public BaseViewModel(IBaseService<TDto, TListDto> service, IEventAggregator eventAggregator) {
            Init(service, eventAggregator, null);
            // InitializeViewModel is called only by this constructor; subclasses using the
            // layout-service constructor must call it themselves if they need it.
            InitializeViewModel();
        }

        //Constructor with layout service
        public BaseViewModel(IBaseService<TDto, TListDto> service, IEventAggregator eventAggregator,
            ILayoutService layoutService) {
            Init(service, eventAggregator, layoutService);
        }

        protected void Init(IBaseService<TDto, TListDto> service, IEventAggregator eventAggregator, ILayoutService layoutService) {
            Service = service;
            LayoutService = layoutService;
            EventAggregator = eventAggregator;
            // These setters write through to criteriaViewModel, so they replace the collections
            // its constructor created.
            CriteriaBuilders = new List<CustomCriteriaBuilder>();
            Criterias = new Dictionary<string, CriteriaOperator>();
            // Activated fires on every activation, so restrictions are checked again each time the
            // tab becomes active.
            Activated += OnActivated;
        }

        protected override void OnActivate() {
            base.OnActivate();
            // The subscription is kept until the tab closes, so inactive tabs also receive delete
            // and company messages; Handle activates the tab again when it needs to.
            EventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close) {
            base.OnDeactivate(close);
            if (close)
                EventAggregator.Unsubscribe(this);
        }

        protected virtual void OnActivated(object sender, ActivationEventArgs activationEventArgs) {
            var restrictersChecker = ContainerBootstrapper.Resolve<IRestrictersChecker>();
            // The cast assumes the sender is this screen, which holds because only this instance
            // is subscribed in Init.
            restrictersChecker.CheckRestrictions((BaseViewModel<TDto, TListDto>) sender, true);

            LoggerManager.GetLogger<IScreen>().Info("OnActivated: " + GetType());
        }

        //Properties
        public virtual TDto SelectedItem {
            get => selectedItem;
            set {
                // Reference comparison: assigning the same instance raises no notifications.
                if (selectedItem == value) return;
                selectedItem = value;
                OnSelectedItemChanged();
            }
        }

        protected virtual void OnSelectedItemChanged() {
            NotifyOfPropertyChange(() => SelectedItem);
            // IsDirty depends on SelectedItem, so it is notified with it.
            NotifyOfPropertyChange(() => IsDirty);
        }

        protected void EnableSelectedItemChangeTracking() {
            SelectedItem.EnableTrackChanges();
            // Unset before set keeps the handler attached once when this is called again for the
            // same item.
            SelectedItem.UnsetPropertyChanged(OnPropertyChanged);
            // SelectedItem must not be null here.
            SelectedItem.SetPropertyChanged(OnPropertyChanged);
        }

        protected void EnableItemsChangeTracking<T0>(ObservableCollection<T0> items) where T0 : Application.Dto.Base.BaseDto {
            foreach (var item in items) {
                item.EnableTrackChanges();
                item.UnsetPropertyChanged(OnPropertyChanged);
                item.SetPropertyChanged(OnPropertyChanged);
            }
        }

        /// <summary>
        ///     Atributo auxiliar utilizado por MinasTabViewController para determinar cuando colocar los filtros por defecto.
        ///     Define si el SelectedItem fue eliminado.
        /// </summary>
        public bool SelectedItemDeleted { get => selectedItemDeleted; set => selectedItemDeleted = value; }

        /// <summary>
        ///     Servicio para acceder a la capra de estado de los dtos sobre la que se esta haciendo la edición.
        /// </summary>
        protected IBaseService<TDto, TListDto> Service { get => service; private set => service = value; }

        /// <summary>
        ///     Servicio para comunicarse con la capa de estado de los layouts de la aplicación.
        /// </summary>
        protected ILayoutService LayoutService { get => layoutService; private set => layoutService = value; }

        /// <summary>
        ///     Servicio para publicar eventos de la aplicación
        /// </summary>
        protected IEventAggregator EventAggregator { get => eventAggregator; private set => eventAggregator = value; }


        public string DuplicatedEntityErrorMessage => ResourceProviderFactory.TranslateLabel("DuplicatedObject");

        public string UnsavedChangesMessage => ResourceProviderFactory.TranslateLabel("UnsavedChangesMessage");

        public string UnsavedChangesMessage2 => ResourceProviderFactory.TranslateLabel("UnsavedChangesMessage2");

        public string SaveOrNotChangingTheEnterprise => ResourceProviderFactory.TranslateLabel("SaveOrNotChangingTheEnterprise");

        public string SaveErrorMessage => ResourceProviderFactory.TranslateLabel("SaveArgumentErrorMessage");

        public string SaveValidationErrorMessage => ResourceProviderFactory.TranslateLabel("SaveValidationErrorMessage");

        public string RefreshConfirmationTitle => ResourceProviderFactory.TranslateLabel("RefreshConfirmationTitle");

        public string RefreshConfirmationMessage => ResourceProviderFactory.TranslateLabel("RefreshConfirmationMessage");

        public bool IsDisabled {
            get => isDisabled;
            set {
                isDisabled = value;
                NotifyOfPropertyChange("IsDisabled");
            }
        }

        // Methods
        protected virtual void InitializeViewModel() {
        }

        protected override void Delete(Application.Dto.Base.BaseDto dto, bool security = false) {
            // New records are never deleted; the cast assumes the DTO has an int Id, and throws
            // for any other DTO type.
            if (dto == null || ((Application.Dto.Base.BaseDtoWithTypeId<int>)dto).IsNew) return;

            var result = DisplayMessagesHelper.ShowDeleteMessageConfirmation(dto);
            if (result) {
                // The security prompt is a second confirmation, and it decides the result only
                // when security is true.
                if(security)
                    result = DisplayMessagesHelper.ShowDeleteMessageConfirmationSecurity(dto);
                if (result) {
                    try {
                        if (CheckIfExecuteDelete(dto)) {
                            Service.Delete(((Application.Dto.Base.BaseDtoWithTypeId<int>)dto).Id);
                            // Set only after a delete that succeeded; a failure raised by the
                            // service leaves it unchanged.
                            SelectedItemDeleted = true;
                        }
                    }
                    catch (InfraestructureDataException e) {
                        ErrorHandler.HandleError(e.Message, e, true);
                    }
                    catch (ValidationException ex) {
                        ErrorHandler.HandleError((string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            SaveValidationErrorMessage, ex.Message)),
                            ResourceProviderFactory.TranslateLabel("Advertencia"), ex, true);

                    }
                }
            }
        }

        public override string GetExcelFileName(string extension) {
            // For example a list DTO named "ClienteListDto" with extension ".xlsx" gives
            // "Cliente.xlsx"; every occurrence of "List" and "Dto" is removed, including ones
            // inside the name.
            var name = typeof(TListDto).Name.Replace("List", string.Empty).Replace("Dto", string.Empty);
            return name + extension;
        }
        
        /// <summary>
        /// Punto de entrada para cada ViewModel que herede de este
        /// Se puede sobreescribir para conocer el valor de la celda antes y desoués de su modificación.
        /// </summary>
        /// <param name="args">Argumentos del grid que indican cuál valor cambió.</param>
        public virtual void CellValueChanged(CellValueChangedEventArgs args) {
        }

        /// <summary>
        ///     Punto de entrada para cada ViewModel que herede de este
        /// Método protegido de ejecución que puede ser sobrecargado. Notifica a la clase hija que se está ejecutando Delete.
        /// </summary>
        /// <param name="dto">Objeto que va a ser borrado.</param>
        protected virtual bool CheckIfExecuteDelete(Application.Dto.Base.BaseDto dto) {
            return dto != null;
        }

        public virtual void AddCriteriaBuilder(CustomCriteriaBuilder criteriaBuilder) {
            criteriaViewModel.AddCriteriaBuilder(SelectedItem, criteriaBuilder);
        }

        public IList<CustomCriteriaBuilder> CriteriaBuilders {
            get => criteriaViewModel.CriteriaBuilders;
            set => criteriaViewModel.CriteriaBuilders = value;
        }

        public Dictionary<string, CriteriaOperator> Criterias {
            get => criteriaViewModel.Criterias;
            set => criteriaViewModel.Criterias = value;
        }

        public virtual void RefreshCriterias<T>(string propertyName, T changed) {
            criteriaViewModel.RefreshCriterias(propertyName, changed);
        }

        public virtual void RefreshCriterias() {
            criteriaViewModel.RefreshCriterias(SelectedItem);
        }

        public void AddPropertyToListen<TProperty>(Expression<Func<TProperty>> property, Action<object> action) {
            propertyChangedViewModel.AddPropertyToListen(property, action);
        }

        public virtual void OnPropertyChanged(object changed, PropertyChangedEventArgs eventArgs) {
            NotifyOfPropertyChange(() => DisplayName);
            // The order matters: filters are rebuilt before the registered listeners run, and
            // IsDirty is notified last, after listeners may have changed the item.
            RefreshCriterias(eventArgs.PropertyName, changed);
            propertyChangedViewModel.OnPropertyChanged(changed, eventArgs);
            NotifyOfPropertyChange(() => IsDirty);
        }

        /// <summary>
        /// Changes in aggregates also count, so edits to child collections mark the screen as
        /// dirty.
        /// </summary>
        public virtual bool IsDirty => SelectedItem != null ? SelectedItem.HasChangesWithAggregates : false;

        /// <summary>
        ///     Crea un mensaje de error con todas las propiedades duplicadas y sus valores
        /// </summary>
        /// <returns> Mensaje de error </returns>
        protected string BuildDuplicateExceptionMessage(DuplicateException e) {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, DuplicatedEntityErrorMessage,
                e.Message, e.DomainSignaturePropertiesJoined, e.DomainSignatureValuesPropertiesJoined);
        }

        /// <summary>
        /// Empty: it releases nothing and does not unsubscribe; the subscription is removed only by
        /// OnDeactivate.
        /// </summary>
        public void Dispose() {
        }

        /// <summary>
        ///     Punto de entrada para reorganizar la pestaña actual cuando se elige una nueva Empresa.
        /// </summary>
        /// <param name="message"> empresa seleccionada </param>
        public virtual void Handle(SelectedEmpresaChanged message) {
            // The current tab is remembered so that it can be restored after this tab may have
            // asked to save its changes.
            IScreen previousActiveItem = null;
            
            if (Conductor != null) {
                // The cast assumes the conductor has an active item of type IScreen.
                previousActiveItem = ((ConductorBaseWithActiveItem<IScreen>)Conductor).ActiveItem;
                // The tab is activated so that any unsaved-changes prompt appears on the visible
                // tab.
                Conductor.ActivateItem(this);
            }

            //Si la pestaña puede cerrarse se cierra aquí y listo
            if (CanCloseTab(false))
                TryClose(true);

            //Restaurar la pestaña que estaba activa antes de la etapa de consulta de guardar datos
            //Hay que excluir aquellas pestañas no cargadas que se cerrraron ante la llegada del mensaje de la actualización de la empresa
            if (Conductor != null && previousActiveItem != this)
                Conductor.ActivateItem(previousActiveItem);
        }
    }
}
