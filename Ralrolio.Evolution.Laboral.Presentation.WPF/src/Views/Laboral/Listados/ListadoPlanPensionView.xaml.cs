/*
 * Code-behind for ListadoPlanPensionView, which derives from ViewWithToolbar instead of plain
 * UserControl; its content is declared in XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Ralrolio.Core.Presentation.Views;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Listados
{
    /// <summary>
    /// Lógica de interacción para ListadoPlanPensionView.xaml
    /// </summary>
    public partial class ListadoPlanPensionView : ViewWithToolbar
    {
        public ListadoPlanPensionView()
        {
            // Builds the content defined in the markup.
            InitializeComponent();
        }
    }
}
