using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para EditEmpresaLaboralView.xaml
    /// </summary>
    public partial class EditEmpresaLaboralView : UserControl
    {
        public EditEmpresaLaboralView()
        {
            InitializeComponent();
        }
    }
}
