/*
 * WPF code-behind for a toolbar view whose only logic is loading its XAML layout in the
 * constructor.
 */
using Ralrolio.Core.Presentation.Views.Controls;
using Ralrolio.Core.Presentation.Views;

using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Maestros
{
    public partial class EditMarCotizacionView : ViewWithToolbar
    {
        #region Constructors

        public EditMarCotizacionView()
        {
            // Builds the controls declared in the XAML; without this call the view shows nothing.
            this.InitializeComponent();
        }

        #endregion

    }
}
