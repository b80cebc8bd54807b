using System.Windows;
using System.Windows.Controls;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Ficheros;
using Ralrolio.Core.Presentation.Views;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Irpf
{
    /// <summary>
    /// Interaction logic for Modelo216ForalView.xaml
    /// </summary>
    public partial class Modelo216ForalView : ViewWithToolbar
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Modelo216ForalView()
        {
            InitializeComponent();
        }

    

        /// <summary>
        /// Evento cambio de tamaño del UserControl.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // No window exists until this control is hosted, so the lock waits for a size change
            // after that. Writing NoResize repeatedly has no further effect.
            var padre = Window.GetWindow(this);
            if (padre != null)
            {
                padre.ResizeMode = ResizeMode.NoResize;
            }
        }
    }
}
