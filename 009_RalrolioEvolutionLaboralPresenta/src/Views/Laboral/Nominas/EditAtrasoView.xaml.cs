using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Nominas
{
    /// <summary>
    /// Lógica de interacción para EditAtrasoView.xaml
    /// </summary>
    public partial class EditAtrasoView : UserControl
    {
        public EditAtrasoView()
        {
            InitializeComponent();
        }
    }
}
