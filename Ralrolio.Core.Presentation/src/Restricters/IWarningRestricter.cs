namespace Ralrolio.Core.Presentation.Restricters
{
    /// <summary>
    /// A restricter that tells the user why a screen did not open.
    /// </summary>
    public interface IWarningRestricter
    {
        void ShowWarning();
    }
}
