using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados.Parciales
{
    /// <summary>
    /// Lógica de interacción para ResultadoCalculoView.xaml
    /// </summary>
    public partial class ResultadoCalculoView : UserControl
    {
        public ResultadoCalculoView()
        {
            InitializeComponent();
        }
    }
}
