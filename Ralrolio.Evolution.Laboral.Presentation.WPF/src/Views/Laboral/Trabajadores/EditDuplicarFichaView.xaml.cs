using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Trabajadores
{
    /// <summary>
    /// Lógica de interacción para EditDuplicarFichaView.xaml
    /// </summary>
    public partial class EditDuplicarFichaView : UserControl
    {
        public EditDuplicarFichaView()
        {
            InitializeComponent();
        }
    }
}
