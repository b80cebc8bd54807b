using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditableListAdministracionesHaciendaView.xaml
    /// </summary>
    public partial class EditableListAdministracionesHaciendaView : UserControl
    {
        public EditableListAdministracionesHaciendaView()
        {
            InitializeComponent();
        }
    }
}
