// Stand-in for Caliburn.Micro written for this project: View.Model shows a view model's located view in a content control (a shell's tabs).
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public static class View
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static object GetModel(DependencyObject d)
        {
            return d.GetValue(ModelProperty);
        }

        public static void SetModel(DependencyObject d, object value)
        {
            d.SetValue(ModelProperty, value);
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ContentControl host))
                return;
            if (e.NewValue == null)
            {
                host.Content = null;
                return;
            }
            // The context is always null in this stub, whereas Caliburn.Micro passes the host's
            // View.Context value.
            var view = ViewLocator.LocateForModel(e.NewValue, d, null);
            ViewModelBinder.Bind(e.NewValue, view, null);
            host.Content = view;
        }
    }
}
