namespace Ralrolio.Core.Presentation.Menu
{
    /// <summary>
    /// An entry of a contextual menu or of a toolbar button's drop-down.
    /// </summary>
    public class ContextMenuOption
    {
        public string Title { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
