/*
 * Code-behind for ListadoReciboAtrasoView, a user control whose layout lives in XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoReciboAtrasoView.xaml
    /// </summary>
    public partial class ListadoReciboAtrasoView : UserControl
    {
        public ListadoReciboAtrasoView()
        {
            // Loads that XAML before the control is shown.
            InitializeComponent();
        }
    }
}
