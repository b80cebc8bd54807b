using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    public partial class EditCotizacionView : UserControl
    {
        public EditCotizacionView()
        {
            InitializeComponent();
        }
    }
}
