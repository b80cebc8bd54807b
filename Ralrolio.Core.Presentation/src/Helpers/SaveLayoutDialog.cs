/*
 * Shows the layout-name dialog modally through the container's window manager and returns the
 * entered LayoutName only when the dialog closes with true; cancel or a null result gives null.
 */
namespace Ralrolio.Core.Presentation.Helpers
{
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Presentation.ViewModels.Controls;
    using Caliburn.Micro;

    public class SaveLayoutDialog
    {
        public static string ShowSaveLayoutDialog()
        {
            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            var viewModel = new SaveLayoutDialogViewModel();
            var result = windowManager.ShowDialog(viewModel);
            return result.HasValue && result.Value ? viewModel.LayoutName : null;
        }
    }
}
