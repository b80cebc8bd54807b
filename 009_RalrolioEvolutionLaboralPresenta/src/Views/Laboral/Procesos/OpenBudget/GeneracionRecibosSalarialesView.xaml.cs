using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Procesos.OpenBudget
{
    /// <summary>
    /// Lógica de interacción para GeneracionRecibosSalarialesView.xaml
    /// </summary>
    public partial class GeneracionRecibosSalarialesView : UserControl
    {
        public GeneracionRecibosSalarialesView()
        {
            InitializeComponent();
        }
    }
}
