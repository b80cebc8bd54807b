/*
 * Code-behind for the FiltroEmpresasView user control; its layout comes from the paired XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para FiltroEmpresasView.xaml
    /// </summary>
    public partial class FiltroEmpresasView : UserControl
    {
        public FiltroEmpresasView()
        {
            // Loads the XAML and wires named elements before any use.
            InitializeComponent();
        }
    }
}
