using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Ficheros
{
    /// <summary>
    /// Interaction logic for DemandaSMACView.xaml
    /// </summary>
    public partial class DemandaSMACView : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DemandaSMACView()
        {
            // The code-behind only loads the markup. This view handles no events.
            InitializeComponent();
        }
    }
}
