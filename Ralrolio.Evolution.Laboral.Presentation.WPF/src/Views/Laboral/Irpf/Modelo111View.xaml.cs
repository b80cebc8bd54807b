using System.Windows;
using System.Windows.Controls;
using Ralrolio.Core.Presentation.Views;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Ficheros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for Modelo111View.xaml
    /// </summary>
    public partial class Modelo111View : ViewWithMoveFocus
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Modelo111View()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // GetWindow returns null while this control is not yet hosted in a window, so the
            // resize lock only takes effect once a window exists.
            var padre = Window.GetWindow(this);
            if (padre != null)
            {
                padre.ResizeMode = ResizeMode.NoResize;    
            }
        }
    }
}
