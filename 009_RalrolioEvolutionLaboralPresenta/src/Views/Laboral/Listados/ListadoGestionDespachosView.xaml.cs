using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoGestionDespachosView.xaml
    /// </summary>
    public partial class ListadoGestionDespachosView : UserControl
    {
        public ListadoGestionDespachosView()
        {
            InitializeComponent();
        }
    }
}
