/*
 * Code-behind for OpcionesListadoView, a user control whose content is declared in its XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para OpcionesListadoView.xaml
    /// </summary>
    public partial class OpcionesListadoView : UserControl
    {
        public OpcionesListadoView()
        {
            // Loads that markup and wires named elements.
            InitializeComponent();
        }
    }
}
