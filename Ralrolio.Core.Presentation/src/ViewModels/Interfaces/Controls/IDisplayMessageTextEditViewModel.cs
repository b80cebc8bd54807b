using Caliburn.Micro;

namespace Ralrolio.Core.Presentation.ViewModels.Interfaces.Controls
{
    /// <summary>
    /// The dialog that shows a message and asks for a text.
    /// </summary>
    public interface IDisplayMessageTextEditViewModel : IScreen
    {
        string Message { get; set; }

        string LabelTextEdit { get; set; }

        string EditValueTextEdit { get; set; }
    }
}
