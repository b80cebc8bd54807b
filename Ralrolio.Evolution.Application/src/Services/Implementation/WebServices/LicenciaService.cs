/*
 * Queries the Modulos web service about a licence: whether a module is active, the Iberley URL,
 * whether the licence's product qualifies, and the state of a collective agreement subscription.
 * Every method first falls back to the labour licence stored in the preferences when the argument
 * is null or empty. If the licence is still empty, HasActivatedModulo, GetUrlIberLey and
 * GetEstadoConvenio throw an Exception with the translated "LicenciaLaboralVacia" label.
 * HasActivatedLicencia returns false in that case instead.
 */
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Application.WSModulos;
using System;
using System.Linq;
using System.Security.Policy;

namespace Ralrolio.Evolution.Application.Services.Implementation.WebServices
{
    /// <summary>
    /// Each call creates its own Modulos web-service proxy; the labour licence is the one given,
    /// or the one of the preferences when none is given.
    /// </summary>
    public class LicenciaService:ILicenciaService
    {
        /// <summary>
        /// The preference service is only used to supply the fallback licence.
        /// </summary>
        public LicenciaService(IPreferenciaService preferenciaService)
        {
            PreferenciaService = preferenciaService;
        }

        private IPreferenciaService _preferenciaService;
        private IPreferenciaService PreferenciaService
        {
            get => _preferenciaService;
            set => _preferenciaService = value;
        }
        /// <summary>
        /// Sends the module's integer value. The unit count -1 means not activated, and any other
        /// value, including 0, returns true.
        /// </summary>
        public bool HasActivatedModulo(ModuloEnum modulo, string licencia)
        {
            Modulos wsModulos = new Modulos();
            if (string.IsNullOrEmpty(licencia)) licencia = PreferenciaService.GetLicenciaProductoLaboral();
            if (!string.IsNullOrEmpty(licencia))
            {
                var modUni =
                    wsModulos.ModuloUnidades(licencia, modulo.GetIntValue());
                var producto = wsModulos.ObtenerProducto(licencia);

                if (modUni != -1)
                    return true;
                return false;
            }

            throw new Exception( ResourceProviderFactory.TranslateLabel("LicenciaLaboralVacia"));

        }

        /// <summary>
        /// Returns whatever URLIberley answers, without checking it.
        /// </summary>
        public string GetUrlIberLey(string licencia)
        {
            Modulos wsModulos = new Modulos();
             string urlLey;
            if (string.IsNullOrEmpty(licencia)) licencia = PreferenciaService.GetLicenciaProductoLaboral();
            if (!string.IsNullOrEmpty(licencia))
            {
                 urlLey =
                    wsModulos.URLIberley(licencia);
               
                
                return urlLey;
            }
            throw new Exception( ResourceProviderFactory.TranslateLabel("LicenciaLaboralVacia"));
        }
        /// <summary>
        /// True only when the product string from ObtenerProducto contains "LAE" (case-sensitive).
        /// An empty licence or an empty product gives false rather than an exception.
        /// </summary>
        public bool HasActivatedLicencia(string licencia)
        {

            bool HasLicence = false;
            Modulos wsModulos = new Modulos();
            if (string.IsNullOrEmpty(licencia)) licencia = PreferenciaService.GetLicenciaProductoLaboral();
            if (!string.IsNullOrEmpty(licencia))
            {
                var producto = wsModulos.ObtenerProducto(licencia);
                if (!string.IsNullOrEmpty(producto))
                {
                    if (producto.Contains("LAE"))
                    {
                        HasLicence = true;
                    }
                }
            }
            return HasLicence;
            
        }
        /// <summary>
        /// Any code returned other than 0 or 1 maps to NoSuscrito, including -1. An empty
        /// licence throws.
        /// </summary>
        public EstadoModulo GetEstadoConvenio(string codigoConvenioColectivo, string licencia)
        {
            var result = EstadoModulo.NoSuscrito;
            Modulos wsModulos = new Modulos();
            if (string.IsNullOrEmpty(licencia)) licencia = PreferenciaService.GetLicenciaProductoLaboral();
            if (!string.IsNullOrEmpty(licencia))
            {
                // Sends the agreement code together with the SuscripcionConvenios module value.
                var condConvenio =
                    wsModulos.ConvenioEstado(licencia, codigoConvenioColectivo, ModuloEnum.SuscripcionConvenios.GetIntValue());

                // For example, 0 gives Suscrito, 1 gives Activo and 7 gives NoSuscrito.
                switch (condConvenio)
                {
                    case -1:
                        result = EstadoModulo.NoSuscrito;
                        break;
                    case 0:
                        result = EstadoModulo.Suscrito;
                        break;
                    case 1:
                        result = EstadoModulo.Activo;
                        break;
                    default:
                        result = EstadoModulo.NoSuscrito;
                        break;
                }

            }
            else
            {
                throw new Exception( ResourceProviderFactory.TranslateLabel("LicenciaLaboralVacia"));

            }

            return result;

        }
    }
}
