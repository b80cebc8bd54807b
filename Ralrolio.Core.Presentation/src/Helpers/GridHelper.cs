/*
 * Makes the first entry of a DevExpress grid's ColumnsSource the current column, returning quietly
 * when the view, its control or the source is null; an empty source changes nothing.
 */
namespace Ralrolio.Core.Presentation.Helpers
{
    using DevExpress.Xpf.Grid;

    public class GridHelper
    {
        public static void SelectFirstColumn(GridViewBase gridViewBase)
        {
            if (gridViewBase == null || gridViewBase.DataControl == null || gridViewBase.DataControl.ColumnsSource == null)
            {
                return;
            }

            var enumerator = gridViewBase.DataControl.ColumnsSource.GetEnumerator();
            if (enumerator.MoveNext())
            {
                var firstColumn = enumerator.Current as ColumnBase;
                gridViewBase.DataControl.CurrentColumn = firstColumn;
            }
        }
    }
}
