using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.AsesorDesk
{
    /// <summary>
    /// Lógica de interacción para AsesorDeskParametrizacionEmpresaView.xaml
    /// </summary>
    public partial class AsesorDeskParametrizacionEmpresaView : UserControl
    {
        public AsesorDeskParametrizacionEmpresaView()
        {
            InitializeComponent();
        }
    }
}
