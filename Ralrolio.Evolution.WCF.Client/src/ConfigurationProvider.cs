using System;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;

namespace Ralrolio.Evolution.WCF.Client
{
    /// <summary>
    /// Reads the address of the application server from the setting ServidorAplicacionesUrl;
    /// without it the server is looked for on this machine.
    /// </summary>
    public class ConfigurationProvider : IConfigurationProvider, ILifetimeDependency
    {
        public const string ServerAddressKey = "ServidorAplicacionesUrl";

        private const string LocalServerAddress = "http://localhost:8733/Ralrolio/";

        public Uri ServerAddress
        {
            get { return new Uri(ConfigManager.GetValue(ServerAddressKey) ?? LocalServerAddress); }
        }
    }
}
