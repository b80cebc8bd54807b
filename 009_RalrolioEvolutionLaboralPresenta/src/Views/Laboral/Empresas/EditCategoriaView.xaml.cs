using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para EditCategoriaView.xaml
    /// </summary>
    public partial class EditCategoriaView : UserControl
    {
        public EditCategoriaView()
        {
            InitializeComponent();
        }
    }
}
