// Stand-in for DevExpress written for this project: DevExpress.Xpf.Printing preview window and links (no renderer).
using System.Windows;

namespace DevExpress.Xpf.Printing
{
    public class DocumentPreviewWindow : Window { }

    public class PrintableControlLink
    {
        public bool Landscape { get; set; }
    }
}
