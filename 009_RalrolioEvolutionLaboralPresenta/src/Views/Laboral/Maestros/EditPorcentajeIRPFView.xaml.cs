using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditPorcentajeIRPFView.xaml
    /// </summary>
    public partial class EditPorcentajeIRPFView : UserControl
    {
        public EditPorcentajeIRPFView()
        {
            InitializeComponent();
        }
    }
}
