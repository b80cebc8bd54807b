/*
 * Code-behind for a view whose size changes lock the hosting window so it cannot be resized by the
 * user.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Ficheros;
using Ralrolio.Core.Presentation.Views;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for Modelo216VizcayaView.xaml
    /// </summary>
    public partial class Modelo216VizcayaView : ViewWithToolbar
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Modelo216VizcayaView()
        {
            // Loads the XAML and attaches the SizeChanged handler below.
            InitializeComponent();
        }

      

        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Returns null when the control has no hosting window yet.
            var padre = Window.GetWindow(this);
            // The guard stops the assignment in that case.
            if (padre != null)
            {
                // Repeating this on each size change has no further effect once the value is set.
                padre.ResizeMode = ResizeMode.NoResize;
            }
        }
    }
}
