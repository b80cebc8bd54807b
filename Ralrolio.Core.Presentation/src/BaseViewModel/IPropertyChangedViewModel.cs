using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Ralrolio.Core.Presentation.BaseViewModel
{
    /// <summary>
    /// A view model that runs actions when properties of the item it edits change.
    /// </summary>
    public interface IPropertyChangedViewModel
    {
        void AddPropertyToListen<TProperty>(Expression<Func<TProperty>> property, Action<object> action);

        void OnPropertyChanged(object changed, PropertyChangedEventArgs eventArgs);
    }
}
