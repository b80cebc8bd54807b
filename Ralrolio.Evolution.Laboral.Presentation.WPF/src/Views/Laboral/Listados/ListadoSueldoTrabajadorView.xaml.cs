/*
 * Code-behind for ListadoSueldoTrabajadorView, a user control whose visuals are declared in XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoSueldoTrabajadorView.xaml
    /// </summary>
    public partial class ListadoSueldoTrabajadorView : UserControl
    {
        public ListadoSueldoTrabajadorView()
        {
            // Parses that markup and hooks up named parts.
            InitializeComponent();
        }
    }
}
