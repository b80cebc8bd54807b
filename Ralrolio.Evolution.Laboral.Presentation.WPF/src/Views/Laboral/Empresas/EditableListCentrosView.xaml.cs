using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para EditableListCentrosView.xaml
    /// </summary>
    public partial class EditableListCentrosView : UserControl
    {
        public EditableListCentrosView()
        {
            InitializeComponent();
        }
    }
}
