using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;

namespace Ralrolio.Core.Application.Helpers
{
    /// <summary>
    /// Licence checks of the screens and the payroll provider code of the official files.
    /// </summary>
    public static class GestionLicenciaHelper
    {
        /// <summary>
        /// True when the product licence of the preferences has the module active. The licence web service answers
        /// for the licence as it stands, so the exercise is not sent.
        /// </summary>
        public static bool ComprobarLicencia(int ejercicio, ModuloEnum modulo)
        {
            return ContainerBootstrapper.Resolve<ILicenciaService>().HasActivatedModulo(modulo, null);
        }

        /// <summary>
        /// The payroll provider code that the social security assigned (setting ProveedorNominas; 0 when unset).
        /// </summary>
        public static int GetProveedorNominas()
        {
            int proveedor;
            return int.TryParse(ConfigManager.GetValue("ProveedorNominas"), out proveedor) ? proveedor : 0;
        }
    }
}
