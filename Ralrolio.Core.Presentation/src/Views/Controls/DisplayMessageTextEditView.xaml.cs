/*
 * Code-behind for a DevExpress DXWindow whose constructor only loads its XAML through
 * InitializeComponent.
 */
using DevExpress.Xpf.Core;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for DisplayMessageTextEditView.xaml
    /// </summary>
    public partial class DisplayMessageTextEditView : DXWindow
    {
        public DisplayMessageTextEditView()
        {
            InitializeComponent();
        }
    }
}
