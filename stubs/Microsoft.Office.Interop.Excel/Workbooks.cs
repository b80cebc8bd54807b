// Stand-in for the Excel interop written for this project: opening a workbook reads it through ClosedXML, and hands the file to the system's program when the application is visible.
using System.Diagnostics;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly Application application;

        public Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// The workbook of the file, to be read and written through its sheets; when the application
        /// is visible the file is also opened with the program the system associates with it. The
        /// other arguments (Excel's open options) are not used.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null)
        {
            if (application.Visible)
                Process.Start(new ProcessStartInfo(Filename) { UseShellExecute = true });
            return new Workbook(Filename);
        }
    }
}
