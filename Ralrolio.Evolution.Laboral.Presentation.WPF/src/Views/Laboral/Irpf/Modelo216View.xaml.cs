using System.Windows;
using System.Windows.Controls;
using Ralrolio.Core.Presentation.Views;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Ficheros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for Modelo216View.xaml
    /// </summary>
    public partial class Modelo216View : ViewWithMoveFocus
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Modelo216View()
        {
            InitializeComponent();
        }

    

        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // GetWindow returns null while the control is not yet hosted in a window, so the
            // window is only locked to a fixed size once one exists.
            var padre = Window.GetWindow(this);
            if (padre != null)
            {
                padre.ResizeMode = ResizeMode.NoResize;
            }
        }
    }
}
