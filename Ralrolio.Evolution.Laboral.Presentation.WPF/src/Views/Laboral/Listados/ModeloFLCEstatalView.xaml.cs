/*
 * Code-behind for ModeloFLCEstatalView, a WPF user control laid out in its XAML file.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ModeloFLCEstatalView.xaml
    /// </summary>
    public partial class ModeloFLCEstatalView : UserControl
    {
        public ModeloFLCEstatalView()
        {
            // Loads the visual tree defined in the XAML.
            InitializeComponent();
        }
    }
}
