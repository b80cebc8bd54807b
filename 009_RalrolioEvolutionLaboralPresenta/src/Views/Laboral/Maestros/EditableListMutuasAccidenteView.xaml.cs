using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditableListMutuasAccidenteView.xaml
    /// </summary>
    public partial class EditableListMutuasAccidenteView : UserControl
    {
        public EditableListMutuasAccidenteView()
        {
            InitializeComponent();
        }
    }
}
