// Stand-in for Caliburn.Micro written for this project: property change notification, raised on the UI thread when there is one.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Caliburn.Micro
{
    /// <summary>
    /// Base for objects that tell bindings their properties changed.
    /// </summary>
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public PropertyChangedBase()
        {
            IsNotifying = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// While false, no change is raised.
        /// </summary>
        [Browsable(false)]
        public bool IsNotifying { get; set; }

        /// <summary>
        /// Tells bindings that every property changed.
        /// </summary>
        public virtual void Refresh()
        {
            NotifyOfPropertyChange(string.Empty);
        }

        public virtual void NotifyOfPropertyChange([CallerMemberName] string propertyName = null)
        {
            if (!IsNotifying || PropertyChanged == null)
                return;
            Execute.OnUIThread(() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));
        }

        public void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange(MemberName(property.Body));
        }

        private static string MemberName(Expression body)
        {
            // A value-type property arrives wrapped in a conversion to the lambda's type.
            if (body is UnaryExpression unary)
                body = unary.Operand;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
