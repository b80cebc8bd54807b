using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para AsignacionPlanPensionView.xaml
    /// </summary>
    public partial class AsignacionPlanPensionView : UserControl
    {
        public AsignacionPlanPensionView()
        {
            InitializeComponent();
        }
    }
}
