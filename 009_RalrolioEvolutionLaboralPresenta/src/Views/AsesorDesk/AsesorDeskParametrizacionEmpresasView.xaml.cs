using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.AsesorDesk
{
    /// <summary>
    /// Lógica de interacción para AsesorDeskParametrizacionEmpresasView.xaml
    /// </summary>
    public partial class AsesorDeskParametrizacionEmpresasView : UserControl
    {
        public AsesorDeskParametrizacionEmpresasView()
        {
            InitializeComponent();
        }
    }
}
