using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Lógica de interacción para ListadoModelo111ForalView.xaml
    /// </summary>
    public partial class ListadoModelo111ForalView : UserControl
    {
        public ListadoModelo111ForalView()
        {
            InitializeComponent();
        }
    }
}
