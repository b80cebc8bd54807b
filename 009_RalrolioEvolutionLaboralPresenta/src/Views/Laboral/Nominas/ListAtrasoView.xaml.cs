using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Nominas
{
    /// <summary>
    /// Lógica de interacción para ListAtrasoView.xaml
    /// </summary>
    public partial class ListAtrasoView : UserControl
    {
        public ListAtrasoView()
        {
            InitializeComponent();
        }
    }
}
