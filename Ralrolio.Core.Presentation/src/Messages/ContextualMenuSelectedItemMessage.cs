/*
 * Carries whatever item was selected from a contextual menu, passed in through the constructor.
 */
namespace Ralrolio.Core.Presentation.Messages
{
    public class ContextualMenuSelectedItemMessage
    {
        public object SelectedItem { get; set; }

        public ContextualMenuSelectedItemMessage(object selectedItem)
        {
            SelectedItem = selectedItem;
        }
    }
}
