namespace Ralrolio.Core.Presentation.ViewModels.Controls
{
    /// <summary>
    /// The dialog that asks the name under which a grid layout is saved.
    /// </summary>
    public class SaveLayoutDialogViewModel : DXDockingScreen
    {
        private string layoutName;

        public string LayoutName
        {
            get { return layoutName; }
            set
            {
                layoutName = value;
                NotifyOfPropertyChange(() => LayoutName);
            }
        }

        public void Accept()
        {
            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
