using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Modales
{
    /// <summary>
    /// Lógica de interacción para SelectedDateTimeView.xaml
    /// </summary>
    public partial class SelectedDateTimeView : UserControl
    {
        public SelectedDateTimeView()
        {
            InitializeComponent();
        }
    }
}
