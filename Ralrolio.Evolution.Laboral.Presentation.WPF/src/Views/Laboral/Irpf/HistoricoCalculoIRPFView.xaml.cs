using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Lógica de interacción para HistoricoCalculoIRPFView.xaml
    /// </summary>
    public partial class HistoricoCalculoIRPFView : UserControl
    {
        public HistoricoCalculoIRPFView()
        {
            InitializeComponent();
        }
    }
}
