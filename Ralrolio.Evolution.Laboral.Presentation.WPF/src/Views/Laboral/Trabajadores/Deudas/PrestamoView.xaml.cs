using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores.Deudas
{
    /// <summary>
    /// Lógica de interacción para PrestamoView.xaml
    /// </summary>
    public partial class PrestamoView : UserControl
    {
        public PrestamoView()
        {
            InitializeComponent();
        }
    }
}
