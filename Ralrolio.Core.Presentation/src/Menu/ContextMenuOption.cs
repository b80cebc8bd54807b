namespace Ralrolio.Core.Presentation.Menu
{
    /// <summary>
    /// An entry of a contextual menu or of a toolbar button's drop-down.
    /// </summary>
    public class ContextMenuOption
    {
        public string Title { get; set; }

        /// <summary>
        /// What the screen does when the option is chosen (compared by the screen's handler).
        /// </summary>
        public string Action { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
