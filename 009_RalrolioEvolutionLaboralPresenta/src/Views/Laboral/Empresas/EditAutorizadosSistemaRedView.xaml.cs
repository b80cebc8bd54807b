using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para EditAutorizadosSistemaRedView.xaml
    /// </summary>
    public partial class EditAutorizadosSistemaRedView : UserControl
    {
        public EditAutorizadosSistemaRedView()
        {
            InitializeComponent();
        }
    }
}
