/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros {
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for EditGeneralCotizacionView.xaml
    /// </summary>
    public partial class EditGeneralCotizacionView : UserControl {
        public EditGeneralCotizacionView() {
            // Without this call, the elements declared in the XAML are never created.
            InitializeComponent();
        }
    }
}
