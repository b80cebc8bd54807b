using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Remesas
{
    /// <summary>
    /// Lógica de interacción para ListadoRemesasView.xaml
    /// </summary>
    public partial class ListadoRemesasView : UserControl
    {
        public ListadoRemesasView()
        {
            InitializeComponent();
        }
    }
}
