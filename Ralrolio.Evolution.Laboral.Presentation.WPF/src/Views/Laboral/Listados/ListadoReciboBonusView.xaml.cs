/*
 * Code-behind for ListadoReciboBonusView; its visual content is declared in the paired XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoReciboBonusView.xaml
    /// </summary>
    public partial class ListadoReciboBonusView : UserControl
    {
        public ListadoReciboBonusView()
        {
            // Instantiates the markup and its named elements.
            InitializeComponent();
        }
    }
}
