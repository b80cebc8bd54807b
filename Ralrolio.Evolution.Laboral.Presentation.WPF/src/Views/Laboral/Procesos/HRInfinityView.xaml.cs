using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Procesos
{
    /// <summary>
    /// Lógica de interacción para HRInfinityView.xaml
    /// </summary>
    public partial class HRInfinityView : UserControl
    {
        public HRInfinityView()
        {
            InitializeComponent();
        }
    }
}
