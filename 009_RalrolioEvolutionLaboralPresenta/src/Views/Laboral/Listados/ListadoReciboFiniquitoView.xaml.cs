using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoReciboFiniquitoView.xaml
    /// </summary>
    public partial class ListadoReciboFiniquitoView : UserControl
    {
        public ListadoReciboFiniquitoView()
        {
            // Creates the XAML-defined children; code that uses them belongs after this call.
            InitializeComponent();
        }
    }
}
