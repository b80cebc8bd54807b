using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    public partial class EditGrupoTarifaHeaderView : UserControl
    {
        public EditGrupoTarifaHeaderView()
        {
            InitializeComponent();
        }
    }
}
