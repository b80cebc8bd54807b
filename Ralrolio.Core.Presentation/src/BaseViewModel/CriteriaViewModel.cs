/*
 * Keeps a dictionary of filter criteria keyed by each builder's PropertyToFilter and builds its
 * values from CustomCriteriaBuilder instances. AddCriteriaBuilder registers a builder and seeds
 * its key. The property-specific RefreshCriterias rebuilds only the builders that listen to the
 * changed property, and the selection-wide overload rebuilds all of them. Both refresh methods
 * raise a single Criterias notification afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Presentation.Listeners.Criteria;
using Caliburn.Micro;
using DevExpress.Data.Filtering;

namespace Ralrolio.Core.Presentation.BaseViewModel
{
    public class CriteriaViewModel : PropertyChangedBase
    {
        //Fields
        private IList<CustomCriteriaBuilder> criteriaBuilders;
        private Dictionary<string, CriteriaOperator> criterias;

        //Constructor
        public CriteriaViewModel() {
            CriteriaBuilders = new List<CustomCriteriaBuilder>();
            Criterias = new Dictionary<string, CriteriaOperator>();
        }

        //Properties
        public void AddCriteriaBuilder<T>(T selectedItem, CustomCriteriaBuilder criteriaBuilder) {
            CriteriaBuilders.Add(criteriaBuilder);

            //Los filtros deben ser inicilizados al valor del seleccionado
            if (selectedItem != null) {
                // With two builders sharing one PropertyToFilter, both go into the list, but only
                // the first sets the initial value.
                if (!Criterias.ContainsKey(criteriaBuilder.PropertyToFilter))
                    Criterias.Add(criteriaBuilder.PropertyToFilter, criteriaBuilder.BuildCriteria(selectedItem));
            } else {
                //Si no hay nada seleccionado se inicializa con null
                if (!Criterias.ContainsKey(criteriaBuilder.PropertyToFilter))
                    Criterias.Add(criteriaBuilder.PropertyToFilter, null);
            }
        }

        public IList<CustomCriteriaBuilder> CriteriaBuilders {
            get => criteriaBuilders;
            set => criteriaBuilders = value;
        }

        public Dictionary<string, CriteriaOperator> Criterias {
            get => criterias;
            set => criterias = value;
        }

        //Methods
        public void RefreshCriterias<T>(string propertyName, T changed) {
            // Returning here also skips the Criterias notification when no builder listens to
            // propertyName.
            if (CriteriaBuilders.All(x => x.PropertyToListen != propertyName)) return;

            foreach (var criteriaBuilder in CriteriaBuilders.Where(x => x.PropertyToListen == propertyName)) {
                //Si el diccionario no contiene el key no se inicializo en el constructor
                if (!Criterias.ContainsKey(criteriaBuilder.PropertyToFilter))
                    continue;

                // Only keys seeded by AddCriteriaBuilder are written, and a null result from
                // BuildCriteria is stored as is.
                Criterias[criteriaBuilder.PropertyToFilter] = criteriaBuilder.BuildCriteria(changed);
            }

            // The dictionary is changed in place, so the notification is raised explicitly for
            // bindings to pick up new values.
            NotifyOfPropertyChange(() => Criterias);
        }

        public void RefreshCriterias<T>(T selectedItem) {
            foreach (var criteriaBuilder in CriteriaBuilders) {
                var criteriaOperator = criteriaBuilder.BuildCriteria(selectedItem);

                // Null results are skipped, so an existing criterion is kept. The indexer also
                // adds any key that AddCriteriaBuilder never seeded.
                if (criteriaOperator != null)
                    Criterias[criteriaBuilder.PropertyToFilter] = criteriaOperator;
            }

            NotifyOfPropertyChange(() => Criterias);
        }
    }
}
