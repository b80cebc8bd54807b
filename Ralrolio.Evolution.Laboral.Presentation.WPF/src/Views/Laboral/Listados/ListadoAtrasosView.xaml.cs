using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoAtrasosView.xaml
    /// </summary>
    public partial class ListadoAtrasosView : UserControl
    {
        public ListadoAtrasosView()
        {
            InitializeComponent();
        }
    }
}
