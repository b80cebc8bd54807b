namespace Ralrolio.Core.Presentation.Messages
{
    /// <summary>
    /// Published when the user selects another company; open screens reorganise or close.
    /// </summary>
    public class SelectedEmpresaChanged
    {
    }
}
