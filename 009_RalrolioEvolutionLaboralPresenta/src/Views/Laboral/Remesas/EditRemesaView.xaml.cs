using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Remesas
{
    public partial class EditRemesaView : UserControl
    {
        public EditRemesaView()
        {
            InitializeComponent();
        }
    }
}
