namespace Ralrolio.Core.Presentation.Messages
{
    /// <summary>
    /// Published when a grid changes from one saved layout to another; Handled tells the sender
    /// that someone applied it.
    /// </summary>
    public class LayoutChangedMessage
    {
        public LayoutChangedMessage(string oldLayout, string newLayout, string streamLayout) {
            OldLayout = oldLayout;
            NewLayout = newLayout;
            StreamLayout = streamLayout;
        }

        public string OldLayout { get; private set; }

        public string NewLayout { get; private set; }

        public string StreamLayout { get; private set; }

        public bool Handled { get; set; }
    }
}
