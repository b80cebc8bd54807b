using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    public partial class EditFormatoNombreDocumentosView : UserControl
    {
        public EditFormatoNombreDocumentosView()
        {
            InitializeComponent();
        }
    }
}
