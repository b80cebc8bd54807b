/*
 * Pairs a GridView with the item it now has selected, so both travel together in one message
 * object.
 */
using Ralrolio.Core.Presentation.Views.Controls;

namespace Ralrolio.Core.Presentation.Messages
{
    public class GridViewSelectedItemChangedMessage
    {
        public object SelectedItem { get; set; }
        public GridView Sender { get; set; }

        /// <summary>
        /// Leaves Sender and SelectedItem null until they are assigned.
        /// </summary>
        public GridViewSelectedItemChangedMessage() { }

        public GridViewSelectedItemChangedMessage(GridView sender, object selectedItem)
        {
            Sender = sender;
            SelectedItem = selectedItem;
        }
    }
}
