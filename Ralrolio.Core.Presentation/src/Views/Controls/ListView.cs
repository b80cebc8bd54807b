/*
 * A list control that hosts a GridView and passes a bindable ItemsSource through to the inner
 * grid.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// A read-only list shown in a grid.
    /// </summary>
    public class ListView : UserControl
    {
        /// <summary>
        /// Defaults to null; OnItemsSourceChanged pushes every new value to the inner grid.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(ListView), new PropertyMetadata(null, OnItemsSourceChanged));

        public ListView()
        {
            InternalGrid = new GridView();
            Content = InternalGrid;
        }

        public GridView InternalGrid { get; private set; }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// A plain property that reads and writes the grid's selection directly, so it cannot be a
        /// binding target and raises no change notification of its own.
        /// </summary>
        public object SelectedItem
        {
            get { return InternalGrid.GridControl.SelectedItem; }
            set { InternalGrid.GridControl.SelectedItem = value; }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ListView)d).InternalGrid.GridControl.ItemsSource = e.NewValue;
        }
    }
}
