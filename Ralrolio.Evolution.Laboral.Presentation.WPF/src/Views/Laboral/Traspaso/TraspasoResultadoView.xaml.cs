using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Traspaso
{
    /// <summary>
    /// Lógica de interacción para TraspasoResultadoView.xaml
    /// </summary>
    public partial class TraspasoResultadoView : UserControl
    {
        public TraspasoResultadoView()
        {
            InitializeComponent();
        }
    }
}
