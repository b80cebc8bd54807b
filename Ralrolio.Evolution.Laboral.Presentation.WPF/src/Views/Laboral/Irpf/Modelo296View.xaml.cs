/*
 * Code-behind for a view that, whenever its size changes, fits its hosting window inside the
 * screen work area, fixes that size and asks for centred placement.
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
    /// Interaction logic for Modelo296View.xaml
    /// </summary>
    public partial class Modelo296View : ViewWithMoveFocus
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Modelo296View()
        {
            // Loads the XAML and connects the SizeChanged handler below.
            InitializeComponent();
        }
        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // No window is found while the control is not yet hosted.
            var padre = Window.GetWindow(this);
            if (padre != null)
            {
                // A width at or over the work area is cut to 25 less, so 1366 becomes 1341, while
                // 1300 stays.
                if (SystemParameters.WorkArea.Width <= padre.Width)
                { padre.Width = SystemParameters.WorkArea.Width - 25; }
                // Height uses the same test, so with a 728 work area, 800 becomes 703.
                if (SystemParameters.WorkArea.Height <= padre.Height)
                { padre.Height = SystemParameters.WorkArea.Height - 25; }
                // Locks the size only after any trimming above.
                padre.ResizeMode = ResizeMode.NoResize;
                // Window reads this when it is first shown.
                padre.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }
    }
}
