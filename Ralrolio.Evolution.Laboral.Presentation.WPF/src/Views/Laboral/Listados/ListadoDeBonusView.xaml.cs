using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoDeBonusView.xaml
    /// </summary>
    public partial class ListadoDeBonusView : UserControl
    {
        public ListadoDeBonusView()
        {
            InitializeComponent();
        }
    }
}
