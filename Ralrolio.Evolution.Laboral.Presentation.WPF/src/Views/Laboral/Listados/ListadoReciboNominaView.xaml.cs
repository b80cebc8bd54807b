/*
 * Code-behind for ListadoReciboNominaView, a user control whose layout comes from its XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoReciboNominaView.xaml
    /// </summary>
    public partial class ListadoReciboNominaView : UserControl
    {
        public ListadoReciboNominaView()
        {
            // Builds the control tree from that markup.
            InitializeComponent();
        }
    }
}
