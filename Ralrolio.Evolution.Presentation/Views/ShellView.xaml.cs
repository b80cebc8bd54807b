/*
 * Code-behind of the main window. It sends menu double-clicks and tab-close clicks to the
 * ShellViewModel held as the window's DataContext. It also points the toolbar at whichever screen
 * view the tab host is currently showing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Presentation.ViewModels;

namespace Ralrolio.Evolution.Presentation.Views
{
    public partial class ShellView : Window
    {
        public ShellView()
        {
            InitializeComponent();
            // Once the toolbar loses its data context, ShowFor(null) is called so it stops
            // following the last screen shown.
            Toolbar.DataContextChanged += (sender, e) => { if (e.NewValue == null) Toolbar.ShowFor(null); };
        }

        private ShellViewModel Shell => (ShellViewModel)DataContext;

        private void OnMenuDoubleClick(object sender, RoutedEventArgs e)
        {
            Shell.OpenMenuOption(Menu.SelectedItem as MenuOptionDto);
        }

        /// <summary>
        /// The active screen's view is shown: the toolbar above the screens takes its buttons.
        /// </summary>
        private void OnScreenViewShown(object sender, DataTransferEventArgs e)
        {
            Toolbar.ShowFor(((ContentControl)sender).Content);
        }

        private void OnCloseTab(object sender, RoutedEventArgs e)
        {
            // Each tab's close button inherits that tab's screen as its DataContext. A context
            // that is not an IScreen throws InvalidCastException here.
            Shell.CloseAction((IScreen)((FrameworkElement)sender).DataContext);
        }
    }
}
