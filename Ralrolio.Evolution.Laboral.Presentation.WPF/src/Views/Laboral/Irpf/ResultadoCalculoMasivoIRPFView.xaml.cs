using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for ResultadoCalculoMasivoIRPFView.xaml
    /// </summary>
    public partial class ResultadoCalculoMasivoIRPFView : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ResultadoCalculoMasivoIRPFView()
        {
            InitializeComponent();
        }
 

        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // GetWindow gives null before hosting, so the lock waits for a later size change.
            // Writing the same NoResize value again changes nothing.
            var padre = Window.GetWindow(this);
            if (padre != null)
            {
                padre.ResizeMode = ResizeMode.NoResize;
            }
        }
    }
}
