namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// What a SearchTextEdit searches; None until the XAML sets it.
    /// </summary>
    public enum SearchTextEditType
    {
        None
    }
}
