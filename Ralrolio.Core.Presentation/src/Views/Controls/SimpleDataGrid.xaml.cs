/*
 * A DataGrid that, once loaded, puts a filter text box under each column header and narrows the
 * rows shown to those whose column value contains the typed text.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for SimpleDataGrid.xaml
    /// </summary>
    public partial class SimpleDataGrid : DataGrid
    {
        public SimpleDataGrid()
        {
            InitializeComponent();
            this.Loaded += SimpleDataGrid_Loaded;
        }

        private void SimpleDataGrid_Loaded(object sender, RoutedEventArgs e)
        {


            foreach (DataGridColumn item in this.Columns)
            {
                // Columns that are already wrapped are skipped, so a later Loaded event does not
                // nest the headers again.
                if (item.Header is StackPanel)
                    continue;

                StackPanel sp = new StackPanel();
                TextBlock lbl = new TextBlock();
                lbl.Text = item.Header.ToString();
                sp.Children.Add(lbl);

                TextBox txt = new TextBox();
                txt.Text = string.Empty;
                // The box name stores the column's SortMemberPath, which the filter later uses as
                // a property name on each row item.
                txt.Name = item.SortMemberPath.ToString();
                txt.Width = 20000;
                txt.TextChanged += new TextChangedEventHandler(txtName_TextChanged);
                sp.Children.Add(txt);

                item.Header = sp;
            }
        }

        private void txtName_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = (sender as TextBox);
            string filter = tb.Text;


            // The default view of ItemsSource holds a single Filter, so typing in one box replaces
            // a filter set from another column. Emptying any box removes all filtering.
            ICollectionView cv = CollectionViewSource.GetDefaultView(this.ItemsSource);

            if (filter == "")
                cv.Filter = null;
            else
            {
                cv.Filter = o =>
                {
                    // Reflection reads the property named by the box. A row is kept when that
                    // value's text contains the filter case-sensitively, so "ab" keeps "cab" but
                    // not "AB", and rows with a null value are dropped.
                    object value = o.GetType().GetProperty(tb.Name).GetValue(o, null);

                    if (value != null && value.ToString().Contains(filter))
                        return true;
                    else
                        return false;
                };
            }

        }
    }



}
