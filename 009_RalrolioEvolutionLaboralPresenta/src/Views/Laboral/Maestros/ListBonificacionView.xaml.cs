using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para ListBonificacionView.xaml
    /// </summary>
    public partial class ListBonificacionView : UserControl
    {
        public ListBonificacionView()
        {
            InitializeComponent();
        }
    }
}
