namespace Ralrolio.Core.Presentation.Views.Interfaces
{
    /// <summary>
    /// A search box whose text is published as a SearchTextEditMessage.
    /// </summary>
    public interface ISearchTextEdit
    {
    }
}
