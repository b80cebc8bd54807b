using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditBonificacionView.xaml
    /// </summary>
    public partial class EditBonificacionView : UserControl
    {
        public EditBonificacionView()
        {
            InitializeComponent();
        }
    }
}
