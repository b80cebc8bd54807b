namespace Ralrolio.Core.Presentation.Restricters
{
    /// <summary>
    /// A rule that decides whether a screen may open; registered in the container under its type
    /// name.
    /// </summary>
    public interface IRestricter
    {
        RestricterResult Check(DXDockingScreen viewModel);
    }
}
