using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para ListAutorizadosSistemaRedView.xaml
    /// </summary>
    public partial class ListAutorizadosSistemaRedView : UserControl
    {
        public ListAutorizadosSistemaRedView()
        {
            InitializeComponent();
        }
    }
}
