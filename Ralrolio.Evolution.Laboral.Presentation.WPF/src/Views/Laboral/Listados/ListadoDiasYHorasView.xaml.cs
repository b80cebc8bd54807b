/*
 * Code-behind for ListadoDiasYHorasView, a WPF user control declared mainly in its XAML file.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoDiasYHorasView.xaml
    /// </summary>
    public partial class ListadoDiasYHorasView : UserControl
    {
        public ListadoDiasYHorasView()
        {
            // Must run first so the markup's named elements exist.
            InitializeComponent();
        }
    }
}
