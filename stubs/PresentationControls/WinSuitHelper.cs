// Stand-in for PresentationControls.InvokeHelper.WinSuitHelper (outside library), written for this project.
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace PresentationControls.InvokeHelper
{
    /// <summary>
    /// Reads the version of the social-security file program installed in a folder.
    /// </summary>
    public class WinSuitHelper
    {
        /// <summary>
        /// The product version of the first program in the folder; empty when the folder holds none.
        /// </summary>
        public string GetWinSuitVersion(string directorioInstalacionSiltra)
        {
            if (string.IsNullOrEmpty(directorioInstalacionSiltra) || !Directory.Exists(directorioInstalacionSiltra))
                return string.Empty;
            var programa = Directory.GetFiles(directorioInstalacionSiltra, "*.exe").OrderBy(f => f).FirstOrDefault();
            return programa == null ? string.Empty : FileVersionInfo.GetVersionInfo(programa).ProductVersion ?? string.Empty;
        }
    }
}
