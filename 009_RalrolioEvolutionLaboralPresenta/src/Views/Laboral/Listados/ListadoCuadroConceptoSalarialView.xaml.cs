using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    public partial class ListadoCuadroConceptoSalarialView : UserControl
    {
        public ListadoCuadroConceptoSalarialView()
        {
            InitializeComponent();
        }
    }
}
