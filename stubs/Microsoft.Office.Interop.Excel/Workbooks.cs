// Stand-in for the Excel interop written for this project: opening a workbook hands the file to the system's program.
using System.Diagnostics;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        /// <summary>
        /// Opens the file with the program the system associates with it; the other arguments
        /// (Excel's open options) are not used.
        /// </summary>
        public void Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null)
        {
            Process.Start(new ProcessStartInfo(Filename) { UseShellExecute = true });
        }
    }
}
