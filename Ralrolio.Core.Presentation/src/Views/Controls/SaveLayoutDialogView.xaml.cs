/*
 * Code-behind for the save-layout dialog view; the constructor only loads the markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Interaction logic for SaveLayoutDialogView.xaml
    /// </summary>
    public partial class SaveLayoutDialogView : UserControl
    {
        public SaveLayoutDialogView()
        {
            InitializeComponent();
        }
    }
}
