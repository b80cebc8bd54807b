using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para ListTrabajadorView.xaml
    /// </summary>
    public partial class ListTrabajadorView : UserControl
    {
        public ListTrabajadorView()
        {
            InitializeComponent();
        }
    }
}
