// Stand-in for DevExpress written for this project: DevExpress.Xpf.LayoutControl panels on plain WPF stack panels (no drawing of its own).
using System.Windows.Controls;

namespace DevExpress.Xpf.LayoutControl
{
    public class LayoutGroup : StackPanel { }

    public class LayoutControl : LayoutGroup { }

    public class LayoutItem : ContentControl { }
}
