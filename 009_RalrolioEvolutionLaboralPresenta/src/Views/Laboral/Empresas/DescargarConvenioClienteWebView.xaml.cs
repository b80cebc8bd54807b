using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Empresas
{
    /// <summary>
    /// Lógica de interacción para DescargarConvenioClienteWebView.xaml
    /// </summary>
    public partial class DescargarConvenioClienteWebView : UserControl
    {
        public DescargarConvenioClienteWebView()
        {
            InitializeComponent();
        }
    }
}
