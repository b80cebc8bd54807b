using System.Collections.Generic;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Configuration
{
    /// <summary>
    /// Reads and writes the application's settings store.
    /// </summary>
    public interface IConfigFactory
    {
        /// <summary>
        /// Every setting of the store.
        /// </summary>
        IList<Config> Load();

        /// <summary>
        /// Writes the given settings (adding the new keys, replacing the values of the known ones)
        /// and makes them visible to <see cref="ConfigManager"/> at once.
        /// </summary>
        void Save(IList<Config> configs);

        /// <summary>
        /// The path of the file that holds the settings.
        /// </summary>
        string GetConfigurationPath();
    }
}
