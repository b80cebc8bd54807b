/*
 * WPF view with a toolbar whose constructor only loads its XAML layout.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    using Caliburn.Micro;
    using System.Windows.Controls;
    using Core.Presentation.Views;
    using Core.Presentation.Views.Controls;


    public partial class EditAgrarioCotizacionView : ViewWithToolbar
    {
        public EditAgrarioCotizacionView()
        {
            // Creates the markup-defined elements, so it must run before any named control is
            // used.
            InitializeComponent();
        }
    }
}
