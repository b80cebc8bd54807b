/*
 * Code-behind for ListadoReciboFiniquitoView, which derives from ViewWithToolbar rather than
 * UserControl and declares its content in XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Ralrolio.Core.Presentation.Views;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoReciboFiniquitoView.xaml
    /// </summary>
    public partial class ListadoReciboFiniquitoView : ViewWithToolbar
    {
        public ListadoReciboFiniquitoView()
        {
            // Loads the content defined in the markup.
            InitializeComponent();
        }
    }
}
