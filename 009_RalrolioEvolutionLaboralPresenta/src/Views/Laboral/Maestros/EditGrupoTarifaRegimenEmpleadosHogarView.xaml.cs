using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditGrupoTarifaRegimenEmpleadosHogarView.xaml
    /// </summary>
    public partial class EditGrupoTarifaRegimenEmpleadosHogarView : UserControl
    {
        public EditGrupoTarifaRegimenEmpleadosHogarView()
        {
            InitializeComponent();
        }
    }
}
