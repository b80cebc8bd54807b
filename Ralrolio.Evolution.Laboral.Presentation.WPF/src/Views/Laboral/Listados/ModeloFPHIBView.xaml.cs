/*
 * Code-behind for ModeloFPHIBView, a user control whose layout comes from XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ModeloFPHIBView.xaml
    /// </summary>
    public partial class ModeloFPHIBView : UserControl
    {
        public ModeloFPHIBView()
        {
            // Builds the markup's elements.
            InitializeComponent();
        }
    }
}
