using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for ResultadoCalculoDeclaracionesMasivoView.xaml
    /// </summary>
    public partial class ResultadoCalculoDeclaracionesMasivoView : UserControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ResultadoCalculoDeclaracionesMasivoView()
        {
            InitializeComponent();
        }
 

        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The window is null until this control is hosted. NoResize is written on every size
            // change, but the value is always the same, so repeats are harmless.
            var padre = Window.GetWindow(this);
            if (padre != null)
            {
                padre.ResizeMode = ResizeMode.NoResize;
            }
        }
    }
}
