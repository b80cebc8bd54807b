using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Profesionales
{
    /// <summary>
    /// Lógica de interacción para EditableListFacturaProfesionalResidenteView.xaml
    /// </summary>
    public partial class EditableListFacturaProfesionalResidenteView : UserControl
    {
        public EditableListFacturaProfesionalResidenteView()
        {
            InitializeComponent();
        }
    }
}
