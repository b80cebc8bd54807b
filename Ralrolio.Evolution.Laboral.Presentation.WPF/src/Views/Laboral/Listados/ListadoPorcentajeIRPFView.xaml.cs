/*
 * Code-behind for ListadoPorcentajeIRPFView, a user control whose layout and bindings live in its
 * XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoPorcentajeIRPFView.xaml
    /// </summary>
    public partial class ListadoPorcentajeIRPFView : UserControl
    {
        public ListadoPorcentajeIRPFView()
        {
            // Builds the visual tree from that markup.
            InitializeComponent();
        }
    }
}
