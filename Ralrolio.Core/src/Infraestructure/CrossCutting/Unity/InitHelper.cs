using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;

namespace Ralrolio.Core.Infraestructure.CrossCutting.Unity
{
    /// <summary>
    /// How the application was started: with remote services (the setting UseRemoteServices) the
    /// container serves each interface with its Remote* class, else with the local one.
    /// </summary>
    public static class InitHelper
    {
        public static bool ShouldUseRemoteServices
        {
            get
            {
                bool value;
                return bool.TryParse(ConfigManager.GetValue("UseRemoteServices"), out value) && value;
            }
        }
    }
}
