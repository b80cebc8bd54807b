using DevExpress.Data.Filtering;

namespace Ralrolio.Core.Presentation.Listeners.Criteria
{
    /// <summary>
    /// Builds the filter of a lookup (keyed by PropertyToFilter) from the edited item whenever its
    /// property PropertyToListen changes.
    /// </summary>
    public abstract class CustomCriteriaBuilder
    {
        protected CustomCriteriaBuilder(string propertyToListen, string propertyToFilter) {
            PropertyToListen = propertyToListen;
            PropertyToFilter = propertyToFilter;
        }

        public string PropertyToListen { get; private set; }

        public string PropertyToFilter { get; private set; }

        /// <summary>
        /// The filter for the changed item; null when it gives none.
        /// </summary>
        public abstract CriteriaOperator BuildCriteria(object changed);
    }
}
