using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para ListPorcentajeIRPFView.xaml
    /// </summary>
    public partial class ListPorcentajeIRPFView : UserControl
    {
        public ListPorcentajeIRPFView()
        {
            InitializeComponent();
        }
    }
}
