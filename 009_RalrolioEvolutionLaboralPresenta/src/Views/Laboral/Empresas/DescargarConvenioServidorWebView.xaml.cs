using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para DescargarConvenioServidorWebView.xaml
    /// </summary>
    public partial class DescargarConvenioServidorWebView : UserControl
    {
        public DescargarConvenioServidorWebView()
        {
            InitializeComponent();
        }
    }
}
