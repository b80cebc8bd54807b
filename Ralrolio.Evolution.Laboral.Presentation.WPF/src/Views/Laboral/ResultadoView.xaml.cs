using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral
{
    /// <summary>
    /// Lógica de interacción para ResultadoView.xaml
    /// </summary>
    public partial class ResultadoView : UserControl
    {
        public ResultadoView()
        {
            InitializeComponent();
        }
    }
}
