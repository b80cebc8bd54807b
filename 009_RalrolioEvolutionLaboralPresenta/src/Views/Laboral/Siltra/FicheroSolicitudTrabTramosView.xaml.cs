using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Siltra
{
    /// <summary>
    /// Lógica de interacción para FicheroSolicitudTrabTramosView.xaml
    /// </summary>
    public partial class FicheroSolicitudTrabTramosView : UserControl
    {
        public FicheroSolicitudTrabTramosView()
        {
            InitializeComponent();
        }
    }
}
