using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Profesionales
{
    /// <summary>
    /// Lógica de interacción para EditableListFacturaProfesionalNoResidenteView.xaml
    /// </summary>
    public partial class EditableListFacturaProfesionalNoResidenteView : UserControl
    {
        public EditableListFacturaProfesionalNoResidenteView()
        {
            InitializeComponent();
        }
    }
}
