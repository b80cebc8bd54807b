using System;
using System.Configuration;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Configuration
{
    /// <summary>
    /// The application settings (appSettings of the configuration file).
    /// </summary>
    public static class ConfigManager
    {
        public static string GetValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// True when the setting IsTesting says the application runs against test services.
        /// </summary>
        public static bool IsTesting()
        {
            bool testing;
            return bool.TryParse(GetValue("IsTesting"), out testing) && testing;
        }
    }
}
