/*
 * Edits an agrarian social security configuration whose DomicilioExplotacionAgraria feeds
 * postal-code-driven provincia assignment. Property changes on the item, and on that address when
 * present, go to OnPropertyChanged. OnPropertyChanged runs the registered listeners and then
 * refreshes the criteria by property name. The constructor starts Load on the thread pool without
 * waiting. Load fills LocationData in the background and raises change notification for
 * LocationData when it finishes with true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Listeners.Criteria;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros;
using Ralrolio.Evolution.Presentation.Criteria;
using Ralrolio.Evolution.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    public class EditConfiguracionSeguridadSocialAgrarioViewModel : DXDockingScreen, IEditConfiguracionSeguridadSocialViewModel, IPropertyChangedViewModel
    {
        /// <summary>
        /// Typed as the base DTO, so every use of the address casts it to
        /// ConfiguracionSeguridadSocialAgrarioDto.
        /// </summary>
        ConfiguracionSeguridadSocialDto selectedItem;

        public ConfiguracionSeguridadSocialDto SelectedItem  
        { 
            get => selectedItem;
            set
            {
                selectedItem = value;
                NotifyOfPropertyChange(nameof(SelectedItem));
            }
        }

        private LocationData locationData;

        private PropertyChangedViewModel propertyChangedViewModel;

        private CriteriaViewModel criteriaViewModel;

        
        public EditConfiguracionSeguridadSocialAgrarioViewModel(ConfiguracionSeguridadSocialAgrarioDto currentItem, ILocationAssignator locationAssignator)
        {
            // Both helpers are created first, because OnPropertyChanged, hooked to the item just
            // below, and AddCriteriaBuilder use them.
            propertyChangedViewModel = new PropertyChangedViewModel();
            criteriaViewModel = new CriteriaViewModel();


            SelectedItem = currentItem;

            SelectedItem.SetPropertyChanged(OnPropertyChanged);
            // The address is hooked only if it exists when the view model is built, so edits to an
            // address assigned later are not forwarded.
            if (((ConfiguracionSeguridadSocialAgrarioDto) SelectedItem).DomicilioExplotacionAgraria != null)
            {
               ((ConfiguracionSeguridadSocialAgrarioDto) SelectedItem).DomicilioExplotacionAgraria.SetPropertyChanged(OnPropertyChanged);
            }

            // A change to the address's CodigoPostal is handed to
            // locationAssignator.AssignProvincia.
            AddPropertyToListen(() => ((ConfiguracionSeguridadSocialAgrarioDto)SelectedItem).DomicilioExplotacionAgraria.CodigoPostal, locationAssignator.AssignProvincia);
            
            AddCriteriaBuilder(new ProvinciaCriteriaBuilder());

            // This call is not awaited, so the constructor returns before the location data has
            // loaded.
            Task.Run(() => Load());

        }

        public async Task Load()
        {
            // InternalLoad runs on the thread pool inside WatchTaskAsync, which reports its bool
            // result to OnLoadCompleted. Load has no await, so it returns as soon as the handler
            // is attached.
            var watch = new WatchTaskAsync<bool>(Task.Run<bool>(() => InternalLoad()));
            watch.OnTaskCompleted += OnLoadCompleted;
        }

        private void OnLoadCompleted(bool source, EventArgs eventArgs)
        {
            // A false result skips the notification. InternalLoad as written only returns true.
            if (!source)
            {
                return;
            }
   
            NotifyOfPropertyChange(() => LocationData);
        }
        
        private async Task<bool> InternalLoad()
        {
            await LocationData.Load();

            return true;
        }
      
        public LocationData LocationData
        {
            get
            {
                // Created on first access, which may be the background load rather than the view.
                if (locationData == null)
                {
                    locationData = new LocationData();
                }

                return locationData;
            }
        }

        public void AddPropertyToListen<TProperty>(Expression<Func<TProperty>> property, Action<object> action)
        {
            propertyChangedViewModel.AddPropertyToListen(property, action);
        }

        /// <summary>
        /// Each change first reaches the listeners registered by AddPropertyToListen, then criteria
        /// refresh for that property name.
        /// </summary>
        public void OnPropertyChanged(object changed, PropertyChangedEventArgs eventArgs)
        {
            propertyChangedViewModel.OnPropertyChanged(changed, eventArgs);
            criteriaViewModel.RefreshCriterias(eventArgs.PropertyName, changed);
        }

        public void AddCriteriaBuilder(CustomCriteriaBuilder criteriaBuilder)
        {
            // The builder is registered against whatever SelectedItem is at the time of the call.
            criteriaViewModel.AddCriteriaBuilder(SelectedItem, criteriaBuilder);
        }

        public IList<CustomCriteriaBuilder> CriteriaBuilders
        {
            get => criteriaViewModel.CriteriaBuilders;
            set => criteriaViewModel.CriteriaBuilders = value;
        }

        public Dictionary<string, DevExpress.Data.Filtering.CriteriaOperator> Criterias
        {
            get => criteriaViewModel.Criterias;
            set => criteriaViewModel.Criterias = value;
        }

        public void RefreshCriterias<T>(string propertyName, T changed)
        {
            criteriaViewModel.RefreshCriterias(propertyName, changed);
        }

        public void RefreshCriterias()
        {
            // Rebuilds every criteria from the current SelectedItem instead of from a single
            // changed property.
            criteriaViewModel.RefreshCriterias(SelectedItem);
        }
    }
}
