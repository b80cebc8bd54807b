using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para EditTrabajadorIrpfView.xaml
    /// </summary>
    public partial class EditTrabajadorIrpfView : UserControl
    {
        public EditTrabajadorIrpfView()
        {
            InitializeComponent();
        }
    }
}
