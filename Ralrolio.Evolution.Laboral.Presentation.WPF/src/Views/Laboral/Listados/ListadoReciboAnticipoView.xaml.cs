/*
 * Code-behind for ListadoReciboAnticipoView, a WPF user control defined by its XAML file.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoReciboAnticipoView.xaml
    /// </summary>
    public partial class ListadoReciboAnticipoView : UserControl
    {
        public ListadoReciboAnticipoView()
        {
            // Without this call the markup is not loaded and the control has no content.
            InitializeComponent();
        }
    }
}
