using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoResumenNominaFicherosView.xaml
    /// </summary>
    public partial class ListadoResumenNominaFicherosView : UserControl
    {

        public ListadoResumenNominaFicherosView()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Acts on the hosting Window, which does not exist yet at construction time; each size
        /// change sets its mode again.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //Aqui ocultas el botón maximizar (x=No alterar el tamaño de la ventana window)
            Window Ventana = Window.GetWindow(this);
            // GetWindow gives null while the control is not yet inside a window.
            if (Ventana != null)
            {
                Ventana.ResizeMode = System.Windows.ResizeMode.NoResize;
            }
        }
    }
}
