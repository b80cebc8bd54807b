using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para AsignacionConvenioCategoriaView.xaml
    /// </summary>
    public partial class AsignacionConvenioCategoriaView : UserControl
    {
        public AsignacionConvenioCategoriaView()
        {
            InitializeComponent();
        }
    }
}
