/*
 * The toolbar state a screen exposes: a settable enabled flag for each editing action and a
 * settable visible flag for each button.
 */
namespace Ralrolio.Core.Presentation.Views.Interfaces
{
    /// <summary>
    /// The state of a screen's toolbar buttons.
    /// </summary>
    public interface IToolbar
    {
        /// <summary>
        /// Enabled flags exist only for new, duplicate, delete, print, export and save; the other
        /// buttons have only a visible flag.
        /// </summary>
        bool NewButtonIsEnabled { get; set; }
        bool DuplicateButtonIsEnabled { get; set; }
        bool DeleteButtonIsEnabled { get; set; }
        bool PrintButtonIsEnabled { get; set; }
        bool ExportButtonIsEnabled { get; set; }
        bool SaveButtonIsEnabled { get; set; }
        bool NewButtonIsVisible { get; set; }
        bool DuplicateButtonIsVisible { get; set; }
        bool DeleteButtonIsVisible { get; set; }
        bool PrintButtonIsVisible { get; set; }
        bool ExportButtonIsVisible { get; set; }
        bool SaveButtonIsVisible { get; set; }
        bool InternetButtonIsVisible { get; set; }
        bool ImportDataButtonIsVisible { get; set; }
        bool ImportDataOptionButtonIsVisible { get; set; }
        bool ExportDataButtonIsVisible { get; set; }
        bool VideoButtonIsVisible { get; set; }
        bool AfiButtonIsVisible { get; set; }
    }
}
