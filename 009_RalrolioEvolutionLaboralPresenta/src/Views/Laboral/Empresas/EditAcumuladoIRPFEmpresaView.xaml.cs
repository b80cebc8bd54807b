using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    public partial class EditAcumuladoIRPFEmpresaView : UserControl
    {
        public EditAcumuladoIRPFEmpresaView()
        {
            InitializeComponent();
        }
    }
}
