using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para ListOcupacionView.xaml
    /// </summary>
    public partial class ListOcupacionView : UserControl
    {
        public ListOcupacionView()
        {
            InitializeComponent();
        }
    }
}
