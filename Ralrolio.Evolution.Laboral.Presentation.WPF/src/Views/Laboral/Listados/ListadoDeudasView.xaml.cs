using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoDeudasView.xaml
    /// </summary>
    public partial class ListadoDeudasView : UserControl
    {
        public ListadoDeudasView()
        {
            InitializeComponent();
        }
    }
}
