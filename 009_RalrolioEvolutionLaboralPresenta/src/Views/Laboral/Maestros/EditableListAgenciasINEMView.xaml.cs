using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditableListAgenciasINEMView.xaml
    /// </summary>
    public partial class EditableListAgenciasINEMView : UserControl
    {
        public EditableListAgenciasINEMView()
        {
            InitializeComponent();
        }
    }
}
