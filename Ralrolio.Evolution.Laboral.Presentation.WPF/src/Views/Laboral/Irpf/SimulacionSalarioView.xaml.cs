using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for SimulacionSalarioView.xaml
    /// </summary>
    public partial class SimulacionSalarioView : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SimulacionSalarioView()
        {
            // The code-behind only loads the markup. This view has no handlers of its own.
            InitializeComponent();
        }
    }
}
