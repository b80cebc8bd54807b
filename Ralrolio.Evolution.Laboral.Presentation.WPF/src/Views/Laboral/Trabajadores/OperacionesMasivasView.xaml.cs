using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para OperacionesMasivasView.xaml
    /// </summary>
    public partial class OperacionesMasivasView : UserControl
    {
        public OperacionesMasivasView()
        {
            InitializeComponent();
        }
    }
}
