using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.ERE
{
    /// <summary>
    /// Lógica de interacción para ListProcedimientoEREView.xaml
    /// </summary>
    public partial class ListProcedimientoEREView : UserControl
    {
        public ListProcedimientoEREView()
        {
            InitializeComponent();
        }
    }
}
