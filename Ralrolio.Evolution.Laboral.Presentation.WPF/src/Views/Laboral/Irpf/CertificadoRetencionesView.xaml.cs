/*
 * Code-behind for a WPF user control that holds no state or logic; its constructor only builds the
 * control's declared content.
 */
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Lógica de interacción para CertificadoRetencionesView.xaml
    /// </summary>
    public partial class CertificadoRetencionesView : UserControl
    {
        public CertificadoRetencionesView()
        {
            InitializeComponent();
        }
    }
}
