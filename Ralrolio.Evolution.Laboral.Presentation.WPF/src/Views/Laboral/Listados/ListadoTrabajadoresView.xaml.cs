/*
 * Code-behind for ListadoTrabajadoresView, a WPF user control defined by its XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoTrabajadoresView.xaml
    /// </summary>
    public partial class ListadoTrabajadoresView : UserControl
    {
        public ListadoTrabajadoresView()
        {
            // Builds the content declared in the markup at construction.
            InitializeComponent();
        }
    }
}
