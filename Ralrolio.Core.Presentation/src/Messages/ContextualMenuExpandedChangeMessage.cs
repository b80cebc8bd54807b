/*
 * Carries a contextual menu's new expanded state as a single boolean, set through the constructor.
 */
namespace Ralrolio.Core.Presentation.Messages
{
    public class ContextualMenuExpandedChangeMessage
    {
        public bool IsExpanded { get; set; }

        public ContextualMenuExpandedChangeMessage(bool isExpanded)
        {
            IsExpanded = isExpanded;
        }
    }
}
