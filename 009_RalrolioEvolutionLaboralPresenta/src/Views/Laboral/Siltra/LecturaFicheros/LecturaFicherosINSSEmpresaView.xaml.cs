using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra.LecturaFicheros
{
    /// <summary>
    /// Lógica de interacción para LecturaFicherosINSSEmpresaView.xaml
    /// </summary>
    public partial class LecturaFicherosINSSEmpresaView : UserControl
    {
        public LecturaFicherosINSSEmpresaView()
        {
            InitializeComponent();
        }
    }
}
