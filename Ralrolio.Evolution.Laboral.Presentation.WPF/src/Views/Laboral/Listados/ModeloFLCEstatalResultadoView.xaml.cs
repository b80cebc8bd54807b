/*
 * Code-behind for ModeloFLCEstatalResultadoView, a user control whose content is declared in XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ModeloFLCEstatalResultadoView.xaml
    /// </summary>
    public partial class ModeloFLCEstatalResultadoView : UserControl
    {
        public ModeloFLCEstatalResultadoView()
        {
            // Creates the elements defined in that markup.
            InitializeComponent();
        }
    }
}
