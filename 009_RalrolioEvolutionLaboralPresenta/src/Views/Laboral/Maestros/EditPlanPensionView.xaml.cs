using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para EditPlanPensionView.xaml
    /// </summary>
    public partial class EditPlanPensionView : UserControl
    {
        public EditPlanPensionView()
        {
            InitializeComponent();
        }
    }
}
