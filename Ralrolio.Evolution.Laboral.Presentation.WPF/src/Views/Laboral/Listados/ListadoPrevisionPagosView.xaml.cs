/*
 * Code-behind for ListadoPrevisionPagosView; the control's content and bindings are declared in
 * the paired XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoPrevisionPagosView.xaml
    /// </summary>
    public partial class ListadoPrevisionPagosView : UserControl
    {
        public ListadoPrevisionPagosView()
        {
            // Parses the markup and connects named elements.
            InitializeComponent();
        }
    }
}
