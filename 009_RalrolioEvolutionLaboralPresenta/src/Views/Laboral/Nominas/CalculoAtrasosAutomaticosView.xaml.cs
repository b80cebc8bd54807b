using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Nominas
{
    /// <summary>
    /// Lógica de interacción para CalculoAtrasosAutomaticosView.xaml
    /// </summary>
    public partial class CalculoAtrasosAutomaticosView : UserControl
    {
        public CalculoAtrasosAutomaticosView()
        {
            InitializeComponent();
        }
    }
}
