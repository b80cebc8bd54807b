/*
 * Forwards confirmation-request operations through the inherited Invoke helper, wrapping each call
 * in a lambda that reaches the same-named member with unchanged arguments. GenerarFichero names
 * IFicheroSolicitudConfirmacionService as the contract, and the six shared members name
 * IFicheroSiltraService. The class keeps no state and needs no call order.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.FicherosSolicitud
{
    /// <summary>
    /// Unlike the other request proxies, this one works from response files alone, with no date
    /// range or company list.
    /// </summary>
    public class RemoteFicheroSolicitudConfirmacionService : RemoteFicheroSiltraService, IFicheroSolicitudConfirmacionService
    {
        /// <summary>
        /// The configuration provider is passed to the base class and not kept here.
        /// </summary>
        public RemoteFicheroSolicitudConfirmacionService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// The response files are a list of FicheroRespuestaSiltraListDto, the same type
        /// GetBasesCuotasDCLRLC takes one item of. A file picked from that list can therefore be
        /// sent to either call.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, IList<FicheroRespuestaSiltraListDto> ficherosRespuesta, bool solicitudRecepcionRNT)
        {
            // referenciaExterna, the list and the flag are forwarded as given, with no null or
            // empty check before Invoke.
            return Invoke<IFicheroSolicitudConfirmacionService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, ficherosRespuesta, solicitudRecepcionRNT));
        }

        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            return Invoke<IFicheroSiltraService, IList<AutorizadoSistemaRedDto>>(p => p.GetAutorizadosSistemaRed());
        }

        public void EjecutarSiltraApp(int autorizadoSistemaRedId)
        {
            // Void call, so the Invoke overload without a result type is used and nothing is
            // returned.
            Invoke<IFicheroSiltraService>(p => p.EjecutarSiltraApp(autorizadoSistemaRedId));
        }

        public void GetBasesCuotasDCLRLC(FicheroRespuestaSiltraListDto selectedFichero)
        {
            Invoke<IFicheroSiltraService>(p => p.GetBasesCuotasDCLRLC(selectedFichero));
        }

        public string GetNombreDePersonaPorNAF(string NAF)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.GetNombreDePersonaPorNAF(NAF));
        }

        public string GetCodigoEmpresaPorCcc(string ccc)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.GetCodigoEmpresaPorCcc(ccc));
        }

        public string ObtenerNombreEmpresaPorCcc(string ccc)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.ObtenerNombreEmpresaPorCcc(ccc));
        }
    }
}
