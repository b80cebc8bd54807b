namespace Ralrolio.Core.Presentation.ViewModels.Controls
{
    /// <summary>
    /// The characters a captcha code is made of.
    /// </summary>
    public enum CharSets
    {
        NumberAndLetters,
        NumberAndAllLowerCaseLetters,
        AllLowerCaseLetters,
        Letters
    }
}
