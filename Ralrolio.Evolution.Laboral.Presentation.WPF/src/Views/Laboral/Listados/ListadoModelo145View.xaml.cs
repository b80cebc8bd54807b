using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoModelo145View.xaml
    /// </summary>
    public partial class ListadoModelo145View : UserControl
    {
        public ListadoModelo145View()
        {
            InitializeComponent();
        }
    }
}
