namespace Ralrolio.Core.Presentation.ViewModels.Interfaces.Controls
{
    /// <summary>
    /// The dialog that asks the user to type the code shown in a picture.
    /// </summary>
    public interface ICaptchaViewModel
    {
    }
}
