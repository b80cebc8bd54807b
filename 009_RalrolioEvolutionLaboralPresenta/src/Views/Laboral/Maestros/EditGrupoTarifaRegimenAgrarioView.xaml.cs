using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditGrupoTarifaRegimenAgrarioView.xaml
    /// </summary>
    public partial class EditGrupoTarifaRegimenAgrarioView : UserControl
    {
        public EditGrupoTarifaRegimenAgrarioView()
        {
            InitializeComponent();
        }
    }
}
