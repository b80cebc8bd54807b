using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    /// <summary>
    /// Lógica de interacción para ListFormulaView.xaml
    /// </summary>
    public partial class ListFormulaView : UserControl
    {
        public ListFormulaView()
        {
            InitializeComponent();
        }
    }
}
