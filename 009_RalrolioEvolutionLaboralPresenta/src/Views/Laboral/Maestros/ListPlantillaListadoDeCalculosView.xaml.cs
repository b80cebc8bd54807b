using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para ListPlantillaListadoDeCalculosView.xaml
    /// </summary>
    public partial class ListPlantillaListadoDeCalculosView : UserControl
    {
        public ListPlantillaListadoDeCalculosView()
        {
            InitializeComponent();
        }
    }
}
