/*
 * Code-behind for ListadoResumenNominaView; layout and bindings are in the matching XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoResumenNominaView.xaml
    /// </summary>
    public partial class ListadoResumenNominaView : UserControl
    {
        public ListadoResumenNominaView()
        {
            // Loads the XAML so the control has content.
            InitializeComponent();
        }
    }
}
