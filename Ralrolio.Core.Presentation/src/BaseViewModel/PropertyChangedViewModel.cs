using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Caliburn.Micro;

namespace Ralrolio.Core.Presentation.BaseViewModel
{
    /// <summary>
    /// Keeps the actions to run for each listened property name; the changed object is handed to
    /// them.
    /// </summary>
    public class PropertyChangedViewModel : PropertyChangedBase, IPropertyChangedViewModel
    {
        private readonly Dictionary<string, List<Action<object>>> listeners = new Dictionary<string, List<Action<object>>>();

        /// <summary>
        /// Listens to the last property of the expression: () => SelectedItem.Empresa listens to
        /// "Empresa". The same action added again for a property is kept once.
        /// </summary>
        public void AddPropertyToListen<TProperty>(Expression<Func<TProperty>> property, Action<object> action) {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            var name = ((MemberExpression)body).Member.Name;
            if (!listeners.TryGetValue(name, out var actions))
                listeners[name] = actions = new List<Action<object>>();
            if (!actions.Contains(action))
                actions.Add(action);
        }

        public void OnPropertyChanged(object changed, PropertyChangedEventArgs eventArgs) {
            if (eventArgs.PropertyName == null || !listeners.TryGetValue(eventArgs.PropertyName, out var actions))
                return;
            foreach (var action in actions.ToArray())
                action(changed);
        }
    }
}
