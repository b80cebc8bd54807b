using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditGrupoTarifaView.xaml
    /// </summary>
    public partial class EditGrupoTarifaView : UserControl
    {
        public EditGrupoTarifaView()
        {
            InitializeComponent();
        }
    }
}
