/*
 * Code-behind for a view that, on every size change, shrinks its hosting window to fit the screen
 * work area, locks its size and asks for it to be centred.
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
    /// Interaction logic for Modelo190View.xaml
    /// </summary>
    public partial class Modelo190View : ViewWithMoveFocus
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Modelo190View()
        {
            // Loads the XAML and wires SizeChanged to the handler below.
            InitializeComponent();
        }
        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Null while the control is not yet placed in a window.
            var padre = Window.GetWindow(this);
            if (padre != null)
            {
                // Equality also triggers the shrink. With a 1920 work area, a window that is 1920
                // or 2000 wide becomes 1895, while one 1900 wide is left alone.
                if (SystemParameters.WorkArea.Width <= padre.Width)
                { padre.Width = SystemParameters.WorkArea.Width - 25; }
                // Height follows the same rule. A 1040 work area turns a 1100-high window into
                // 1015.
                if (SystemParameters.WorkArea.Height <= padre.Height)
                { padre.Height = SystemParameters.WorkArea.Height - 25; }
                // Set after the fit, so the final size is the one that gets locked.
                padre.ResizeMode = ResizeMode.NoResize;
                // Window reads this value when it is first shown.
                padre.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }
    }
}
