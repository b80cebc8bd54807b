using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para ListEmpresaLaboralView.xaml
    /// </summary>
    public partial class ListEmpresaLaboralView : UserControl
    {
        public ListEmpresaLaboralView()
        {
            InitializeComponent();
        }
    }
}
