using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Lógica de interacción para CalculoDeclaracionesView.xaml
    /// </summary>
    public partial class CalculoDeclaracionesView : UserControl
    {
        public CalculoDeclaracionesView()
        {
            InitializeComponent();
        }
    }
}
