using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para FinContratoView.xaml
    /// </summary>
    public partial class FinContratoView : UserControl
    {
        public FinContratoView()
        {
            InitializeComponent();
        }
    }
}
