using System.Collections.Generic;
using Ralrolio.Core.Presentation.Listeners.Criteria;
using DevExpress.Data.Filtering;

namespace Ralrolio.Core.Presentation.BaseViewModel
{
    /// <summary>
    /// A view model whose lookups are filtered by criteria built from the item it edits.
    /// </summary>
    public interface ICriteriaViewModel
    {
        void AddCriteriaBuilder(CustomCriteriaBuilder criteriaBuilder);

        IList<CustomCriteriaBuilder> CriteriaBuilders { get; set; }

        Dictionary<string, CriteriaOperator> Criterias { get; set; }

        void RefreshCriterias();
    }
}
