/*
 * Reads and writes the appSettings of the running executable's configuration file as Config
 * key-value pairs. It opens the file anew on every call, so it holds no cached copy between calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Configuration
{
    /// <summary>
    /// The settings store of the running application: the appSettings section of its
    /// configuration file.
    /// </summary>
    internal sealed class AppSettingsConfigFactory : IConfigFactory
    {
        private const string Section = "appSettings";

        public IList<Config> Load()
        {
            KeyValueConfigurationCollection settings = Open().AppSettings.Settings;
            // Each key becomes one Config, and an empty section gives an empty list.
            return settings.AllKeys.Select(k => new Config { Key = k, Value = settings[k].Value }).ToList();
        }

        public void Save(IList<Config> configs)
        {
            if (configs == null) throw new ArgumentNullException("configs");
            System.Configuration.Configuration configuration = Open();
            KeyValueConfigurationCollection settings = configuration.AppSettings.Settings;
            // Null entries and entries without a key are skipped; when a key is given twice, the
            // last value wins.
            foreach (Config config in configs.Where(c => c != null && c.Key != null))
            {
                if (settings[config.Key] == null) settings.Add(config.Key, config.Value);
                else settings[config.Key].Value = config.Value;
            }
            // Writes only the modified settings, then refreshes the section so
            // ConfigurationManager.AppSettings reads the new values within this process.
            configuration.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection(Section);
        }

        public string GetConfigurationPath()
        {
            return Open().FilePath;
        }

        private static System.Configuration.Configuration Open()
        {
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }
    }
}
