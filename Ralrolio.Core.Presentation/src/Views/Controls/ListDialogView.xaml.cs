using System.Windows.Controls;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for ListDialogView.xaml
    /// </summary>
    public partial class ListDialogView : UserControl
    {
        public ListDialogView()
        {
            InitializeComponent();
        }
    }
}
