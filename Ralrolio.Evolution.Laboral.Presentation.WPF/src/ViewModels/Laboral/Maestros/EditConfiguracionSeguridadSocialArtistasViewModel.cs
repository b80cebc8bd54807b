/*
 * Edits the social security configuration for taurinos and artistas, whose DomicilioLocalActuacion
 * drives provincia assignment from its postal code. Changes on the item and on that address go to
 * OnPropertyChanged, which runs the registered listeners and then refreshes criteria. The
 * constructor does not start Load, so LocationData is only filled once Load is called. Load then
 * notifies for LocationData when it completes, whatever its result.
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
    public class EditConfiguracionSeguridadSocialArtistasViewModel : DXDockingScreen, IEditConfiguracionSeguridadSocialViewModel, IPropertyChangedViewModel
    {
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

        /// <summary>
        /// Field initializers run before the constructor body, so both helpers exist when the
        /// constructor hooks events and adds the criteria builder.
        /// </summary>
        private PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        private CriteriaViewModel criteriaViewModel = new CriteriaViewModel();


        public EditConfiguracionSeguridadSocialArtistasViewModel(ConfiguracionSeguridadSocialTaurinosArtistasDto currentItem, ILocationAssignator locationAssignator)
        {
          
            SelectedItem = currentItem;

            // The item and its DomicilioLocalActuacion both forward their property changes to
            // OnPropertyChanged. The address is hooked without a null check.
            SelectedItem.SetPropertyChanged(OnPropertyChanged);
            ((ConfiguracionSeguridadSocialTaurinosArtistasDto)SelectedItem).DomicilioLocalActuacion.SetPropertyChanged(OnPropertyChanged);


            // A change to the local's CodigoPostal is passed to
            // locationAssignator.AssignProvincia.
            AddPropertyToListen(() => ((ConfiguracionSeguridadSocialTaurinosArtistasDto)SelectedItem).DomicilioLocalActuacion.CodigoPostal, locationAssignator.AssignProvincia);

            // Registered against the SelectedItem that was just assigned.
            AddCriteriaBuilder(new ProvinciaCriteriaBuilder());

        }

        public async Task Load()
        {
            // InternalLoad runs on the thread pool, and WatchTaskAsync reports its result to
            // OnLoadCompleted. Load returns once the handler is attached, without waiting.
            var watch = new WatchTaskAsync<bool>(Task.Run<bool>(() => InternalLoad()));
            watch.OnTaskCompleted += OnLoadCompleted;
        }
    
        private void OnLoadCompleted(bool source, EventArgs eventArgs)
        {
            // Unlike the agrarian screen, the result is not checked before notifying.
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
                // Created lazily, on first access from either the view or the load.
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

        public void OnPropertyChanged(object changed, PropertyChangedEventArgs eventArgs)
        {
            // The listeners run first, then criteria refresh using the changed property's name.
            propertyChangedViewModel.OnPropertyChanged(changed, eventArgs);
            criteriaViewModel.RefreshCriterias(eventArgs.PropertyName, changed);
        }

        public void AddCriteriaBuilder(CustomCriteriaBuilder criteriaBuilder)
        {
            criteriaViewModel.AddCriteriaBuilder(SelectedItem, criteriaBuilder);
        }

        public IList<CustomCriteriaBuilder> CriteriaBuilders
        {
            get { return criteriaViewModel.CriteriaBuilders; }
            set { criteriaViewModel.CriteriaBuilders = value; }
        }

        public Dictionary<string, DevExpress.Data.Filtering.CriteriaOperator> Criterias
        {
            get { return criteriaViewModel.Criterias; }
            set { criteriaViewModel.Criterias = value; }
        }

        public void RefreshCriterias<T>(string propertyName, T changed)
        {
            criteriaViewModel.RefreshCriterias(propertyName, changed);
        }

        public void RefreshCriterias()
        {
            // Refreshes all criteria against the current SelectedItem.
            criteriaViewModel.RefreshCriterias(SelectedItem);
        }
    }
}
