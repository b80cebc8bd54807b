using DevExpress.Xpf.Editors;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// A check box whose EditValue is the checked state.
    /// </summary>
    public class CheckBoxEdit : BaseEdit
    {
    }
}
