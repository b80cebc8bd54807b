/*
 * Code-behind for a view that, on each size change, trims its hosting window to the screen work
 * area, locks resizing and requests centring.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrolio.Core.Presentation.Views;
using Ralrolio.Core.Presentation.Views.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
 

    /// <summary>
    /// Interaction logic for Modelo345View.xaml
    /// </summary>
    public partial class Modelo345View : ViewWithMoveFocus
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Modelo345View()
        {
            // Loads the XAML and binds SizeChanged to the handler below.
            InitializeComponent();
        }

        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Null while the control is outside any window.
            var padre = Window.GetWindow(this);
            // The guard skips all window changes then.
            if (padre != null)
            {
                // Trims only when the window is as wide as the work area or wider. With a 1600
                // work area, a width of 1600 becomes 1575.
                if (SystemParameters.WorkArea.Width <= padre.Width)
                { padre.Width = SystemParameters.WorkArea.Width - 25; }
                // With a 860 work area, a height of 900 is cut to 835, while 800 is kept.
                if (SystemParameters.WorkArea.Height <= padre.Height)
                { padre.Height = SystemParameters.WorkArea.Height - 25; }
                // Applied after trimming, so the reduced size is the one frozen.
                padre.ResizeMode = ResizeMode.NoResize;
                // Window reads this when it is first shown.
                padre.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }
    }
}
