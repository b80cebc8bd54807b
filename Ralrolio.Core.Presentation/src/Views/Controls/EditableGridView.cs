using System.Windows.Controls;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// A grid whose rows are edited in place.
    /// </summary>
    public class EditableGridView : UserControl
    {
        private readonly GridView internalGridView = new GridView();

        public EditableGridView()
        {
            Content = internalGridView;
        }

        public GridView GetInternalGridView()
        {
            return internalGridView;
        }
    }
}
