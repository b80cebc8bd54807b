/*
 * Code-behind for a view whose size changes lock the hosting window's size, so the user cannot
 * resize it by hand.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Ficheros;
using Ralrolio.Core.Presentation.Views;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for Modelo111VizcayaView.xaml
    /// </summary>
    public partial class Modelo111VizcayaView : ViewWithToolbar
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Modelo111VizcayaView()
        {
            // Loads the XAML, including the SizeChanged hookup that runs the handler below.
            InitializeComponent();
        }

     

        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // GetWindow yields null while the control is not inside any window.
            var padre = Window.GetWindow(this);
            // This guard skips the change in that case.
            if (padre != null)
            {
                // The handler runs on every size change, but setting the same value again changes
                // nothing.
                padre.ResizeMode = ResizeMode.NoResize;
            }
        }
    }
}
