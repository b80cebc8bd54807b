/*
 * A user control that wraps a DevExpress grid set to a table view and exposes both the grid and
 * its current view.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// A grid with a table view.
    /// </summary>
    public class GridView : UserControl
    {
        public GridView()
        {
            // The table view is assigned here, so GridPropertyView stays a TableView unless the
            // grid's View is replaced later.
            GridControl = new GridControl { View = new TableView() };
            Content = GridControl;
        }

        public GridControl GridControl { get; private set; }

        public DataViewBase GridPropertyView => GridControl.View;
    }
}
