using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.ERE
{
    public partial class EditProcedimientoEREView : UserControl
    {
        public EditProcedimientoEREView()
        {
            InitializeComponent();
        }
    }
}
