namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// Whether SelectPathDialogView picks a folder or a file.
    /// </summary>
    public enum TypeBrowserDialogEnum
    {
        Folder,
        File
    }
}
