using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para ListGrupoTarifaView.xaml
    /// </summary>
    public partial class ListGrupoTarifaView : UserControl
    {
        public ListGrupoTarifaView()
        {
            InitializeComponent();
        }
    }
}
