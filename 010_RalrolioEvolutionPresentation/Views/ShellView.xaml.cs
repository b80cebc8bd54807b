using System.Windows;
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
        }

        private ShellViewModel Shell => (ShellViewModel)DataContext;

        private void OnMenuDoubleClick(object sender, RoutedEventArgs e)
        {
            Shell.OpenMenuOption(Menu.SelectedItem as MenuOptionDto);
        }

        private void OnCloseTab(object sender, RoutedEventArgs e)
        {
            Shell.CloseAction((IScreen)((FrameworkElement)sender).DataContext);
        }
    }
}
