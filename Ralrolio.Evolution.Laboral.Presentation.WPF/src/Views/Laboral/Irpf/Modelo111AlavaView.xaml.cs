using System.Windows;
using System.Windows.Controls;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Ficheros;
using Ralrolio.Core.Presentation.Views;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for Modelo111AlavaView.xaml
    /// </summary>
    public partial class Modelo111AlavaView : ViewWithToolbar
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Modelo111AlavaView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The window is null until this control is hosted. Setting the same ResizeMode on
            // every size change is harmless, since the value never varies.
            var padre = Window.GetWindow(this);
            if (padre != null)
            {
                padre.ResizeMode = ResizeMode.NoResize;
            }
        }
    }
}
