using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditClasificacionCNOView.xaml
    /// </summary>
    public partial class EditClasificacionCNOView : UserControl
    {
        public EditClasificacionCNOView()
        {
            InitializeComponent();
        }
    }
}
