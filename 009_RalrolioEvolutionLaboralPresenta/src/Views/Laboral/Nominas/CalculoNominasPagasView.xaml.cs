using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Nominas
{
    /// <summary>
    /// Lógica de interacción para CalculoNominasPagasView.xaml
    /// </summary>
    public partial class CalculoNominasPagasView : UserControl
    {
        public CalculoNominasPagasView()
        {
            InitializeComponent();
        }
    }
}
