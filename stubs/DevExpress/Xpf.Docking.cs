// Stand-in for DevExpress written for this project: DevExpress.Xpf.Docking layout items on plain WPF content and items controls (no drawing of its own, no docking).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Docking
{
    public class DocumentPanel : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(object), typeof(DocumentPanel), new PropertyMetadata(null));
        public object Caption { get { return GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }
    }

    public class LayoutGroup : ItemsControl { }

    public class DocumentGroup : LayoutGroup { }

    [ContentProperty("LayoutRoot")]
    public class DockLayoutManager : ContentControl
    {
        public LayoutGroup LayoutRoot { get { return Content as LayoutGroup; } set { Content = value; } }
    }
}
