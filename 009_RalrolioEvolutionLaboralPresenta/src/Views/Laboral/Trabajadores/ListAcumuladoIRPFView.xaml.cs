using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para ListAcumuladoIRPFView.xaml
    /// </summary>
    public partial class ListAcumuladoIRPFView : UserControl
    {
        public ListAcumuladoIRPFView()
        {
            InitializeComponent();
        }
    }
}
