using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para GestionDespachoView.xaml
    /// </summary>
    public partial class GestionDespachoView : UserControl
    {
        public GestionDespachoView()
        {
            InitializeComponent();
        }
    }
}
