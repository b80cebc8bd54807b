using DevExpress.Xpf.Editors;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// A drop-down that picks its EditValue from the rows of ItemsSource.
    /// </summary>
    public class GridLookUpEdit : ComboBoxEdit
    {
    }
}
