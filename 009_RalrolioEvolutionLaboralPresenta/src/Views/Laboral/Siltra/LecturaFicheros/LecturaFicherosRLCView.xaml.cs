using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra.LecturaFicheros
{
    /// <summary>
    /// Lógica de interacción para LecturaFicherosRLCView.xaml
    /// </summary>
    public partial class LecturaFicherosRLCView : UserControl
    {
        public LecturaFicherosRLCView()
        {
            InitializeComponent();
        }
    }
}
