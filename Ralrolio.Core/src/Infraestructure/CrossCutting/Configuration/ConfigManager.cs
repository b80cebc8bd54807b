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
        /// The store that reads and writes these settings.
        /// </summary>
        public static IConfigFactory GetConfigFactory()
        {
            return new AppSettingsConfigFactory();
        }

        /// <summary>
        /// True when the setting IsTesting says the application runs against test services.
        /// </summary>
        public static bool IsTesting()
        {
            return Flag("IsTesting");
        }

        /// <summary>
        /// The switches of optional features, each a true/false setting of its own name.
        /// </summary>
        public static bool PerformanceImprovement()
        {
            return Flag("PerformanceImprovement");
        }

        public static bool JaltaTo()
        {
            return Flag("JaltaTo");
        }

        public static bool ReciboNominaBilingue()
        {
            return Flag("ReciboNominaBilingue");
        }

        public static bool ImportacionIncidenciaControlHorarioAppExterna()
        {
            return Flag("ImportacionIncidenciaControlHorarioAppExterna");
        }

        private static bool Flag(string key)
        {
            bool value;
            return bool.TryParse(GetValue(key), out value) && value;
        }
    }
}
