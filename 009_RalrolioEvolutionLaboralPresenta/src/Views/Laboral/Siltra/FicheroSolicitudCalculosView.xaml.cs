using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra
{
    /// <summary>
    /// Lógica de interacción para FicheroSolicitudCalculosView.xaml
    /// </summary>
    public partial class FicheroSolicitudCalculosView : UserControl
    {
        public FicheroSolicitudCalculosView()
        {
            InitializeComponent();
        }
    }
}
