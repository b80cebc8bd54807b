using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para ListPlanPensionView.xaml
    /// </summary>
    public partial class ListPlanPensionView : UserControl
    {
        public ListPlanPensionView()
        {
            InitializeComponent();
        }
    }
}
