using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoG1GeroaView.xaml
    /// </summary>
    public partial class ListadoG1GeroaView : UserControl
    {
        public ListadoG1GeroaView()
        {
            InitializeComponent();
        }
    }
}
