using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para ListAcumuladoIRPFEmpresaView.xaml
    /// </summary>
    public partial class ListAcumuladoIRPFEmpresaView : UserControl
    {
        public ListAcumuladoIRPFEmpresaView()
        {
            InitializeComponent();
        }
    }
}
