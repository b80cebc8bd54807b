/*
 * Code-behind for the dialog view; it only loads its XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrolio.Evolution.Presentation.Views.Dialogs
{
    public partial class ConsultaAutorizadoView : UserControl
    {
        public ConsultaAutorizadoView()
        {
            InitializeComponent();
        }
    }
}
