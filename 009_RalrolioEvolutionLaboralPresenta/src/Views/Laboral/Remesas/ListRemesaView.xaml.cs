using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Remesas
{
    /// <summary>
    /// Lógica de interacción para ListRemesaView.xaml
    /// </summary>
    public partial class ListRemesaView : UserControl
    {
        public ListRemesaView()
        {
            InitializeComponent();
        }
    }
}
