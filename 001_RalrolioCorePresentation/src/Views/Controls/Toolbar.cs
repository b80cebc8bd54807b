using System.Windows.Controls;
using Ralrolio.Core.Presentation.Views.Interfaces;

namespace Ralrolio.Core.Presentation.Views.Controls
{
    /// <summary>
    /// The toolbar of a screen; its data context is the screen.
    /// </summary>
    public class Toolbar : UserControl, IToolbar
    {
        public bool NewButtonIsEnabled { get; set; } = true;
        public bool DuplicateButtonIsEnabled { get; set; } = true;
        public bool DeleteButtonIsEnabled { get; set; } = true;
        public bool PrintButtonIsEnabled { get; set; }
        public bool ExportButtonIsEnabled { get; set; }
        public bool SaveButtonIsEnabled { get; set; }
        public bool NewButtonIsVisible { get; set; } = true;
        public bool DuplicateButtonIsVisible { get; set; }
        public bool DeleteButtonIsVisible { get; set; }
        public bool PrintButtonIsVisible { get; set; }
        public bool ExportButtonIsVisible { get; set; }
        public bool SaveButtonIsVisible { get; set; }
        public bool InternetButtonIsVisible { get; set; }
        public bool ImportDataButtonIsVisible { get; set; }
        public bool ImportDataOptionButtonIsVisible { get; set; }
        public bool ExportDataButtonIsVisible { get; set; }
        public bool VideoButtonIsVisible { get; set; }
        public bool AfiButtonIsVisible { get; set; }
    }
}
