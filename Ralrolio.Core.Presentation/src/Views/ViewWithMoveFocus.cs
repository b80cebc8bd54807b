using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ralrolio.Core.Presentation.Views
{
    /// <summary>
    /// Base of the form views (with the toolbar) where Enter moves the keyboard focus to the next field.
    /// </summary>
    public class ViewWithMoveFocus : ViewWithToolbar
    {
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter && e.OriginalSource is UIElement element)
                e.Handled = element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            base.OnPreviewKeyDown(e);
        }
    }
}
