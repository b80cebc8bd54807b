namespace Ralrolio.Core.Presentation.Restrictors
{
    /// <summary>
    /// Marks a screen that restricters check before it opens.
    /// </summary>
    public interface IRestriction
    {
    }
}
