using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra.LecturaFicheros
{
    /// <summary>
    /// Lógica de interacción para VariacionesITFicherosINSSView.xaml
    /// </summary>
    public partial class VariacionesITFicherosINSSView : UserControl
    {
        public VariacionesITFicherosINSSView()
        {
            InitializeComponent();
        }
    }
}
