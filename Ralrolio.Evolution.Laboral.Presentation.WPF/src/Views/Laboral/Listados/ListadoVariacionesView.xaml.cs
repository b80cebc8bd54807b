/*
 * Code-behind for ListadoVariacionesView; the control's layout lives in its paired XAML file.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoVariacionesView.xaml
    /// </summary>
    public partial class ListadoVariacionesView : UserControl
    {
        public ListadoVariacionesView()
        {
            // Loads that markup before anything else.
            InitializeComponent();
        }
    }
}
