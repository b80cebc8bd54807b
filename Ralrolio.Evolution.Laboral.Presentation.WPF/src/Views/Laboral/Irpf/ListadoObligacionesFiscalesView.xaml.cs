using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for ListadoObligacionesFiscalesView.xaml
    /// </summary>
    public partial class ListadoObligacionesFiscalesView : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ListadoObligacionesFiscalesView()
        {
            // The code-behind only loads the markup. This view handles no events of its own.
            InitializeComponent();
        }
    }
}
