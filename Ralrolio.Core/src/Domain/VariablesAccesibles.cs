using System.Configuration;
using System.Reflection;

namespace Ralrolio.Core.Domain
{
    /// <summary>
    /// Values the whole application reads: the running version, the tax ids of the suite's maker
    /// (NifRalrolio, from the setting of that name) and of the user's advisory firm, the product
    /// licence in use, and the session flags.
    /// </summary>
    public static class VariablesAccesibles
    {
        public static string Version
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly() ?? typeof(VariablesAccesibles).Assembly;
                return entry.GetName().Version.ToString();
            }
        }

        public static string NifRalrolio
        {
            get { return ConfigurationManager.AppSettings["NifRalrolio"]; }
        }

        public static string NifAsesoria { get; set; }

        public static string LicenciaProductoLaboral { get; set; }

        public static bool IsSuperAdmin { get; set; }

        public static bool PerformanceImprovement { get; set; }
    }
}
