/*
 * Forwards worker-tramos request operations through the inherited Invoke helper, each method
 * wrapping a lambda that calls the same-named member with the caller's arguments unchanged.
 * GenerarFichero and ObtenerEmpresas name IFicheroSolicitudTrabTramosService as the contract; the
 * six shared lookups and actions name IFicheroSiltraService. Results come back exactly as Invoke
 * returns them, and no order of calls is needed.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.FicherosSolicitud
{
    /// <summary>
    /// Proxy for IFicheroSolicitudTrabTramosService requests. It adds no state of its own.
    /// </summary>
    public class RemoteFicheroSolicitudTrabTramosService : RemoteFicheroSiltraService, IFicheroSolicitudTrabTramosService
    {
        /// <summary>
        /// The configuration provider goes straight to the base class.
        /// </summary>
        public RemoteFicheroSolicitudTrabTramosService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// fechaControl is an extra date beside the fechaInicio–fechaFin range. It is forwarded
        /// unchanged and never compared with that range here.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion, DateTime fechaControl, IList<EmpresaSolicitudTrabTramosDto> empresas)
        {
            // The empresas list is captured as a reference and not copied, so the contract
            // receives the caller's own list.
            return Invoke<IFicheroSolicitudTrabTramosService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, liquidacion, fechaControl, empresas));
        }

        /// <summary>
        /// Nothing is validated here, so a fechaInicio later than fechaFin still reaches the remote
        /// call.
        /// </summary>
        public IEnumerable<EmpresaSolicitudTrabTramosDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion)
        {
            // The result is an IEnumerable of EmpresaSolicitudTrabTramosDto, the element type
            // GenerarFichero takes. It must be copied into an IList before it can be passed back
            // as empresas.
            return Invoke<IFicheroSolicitudTrabTramosService, IEnumerable<EmpresaSolicitudTrabTramosDto>>(p => p.ObtenerEmpresas(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion));
        }

        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            // Shared lookup forwarded to IFicheroSiltraService rather than the tramos contract.
            return Invoke<IFicheroSiltraService, IList<AutorizadoSistemaRedDto>>(p => p.GetAutorizadosSistemaRed());
        }

        public void EjecutarSiltraApp(int autorizadoSistemaRedId)
        {
            Invoke<IFicheroSiltraService>(p => p.EjecutarSiltraApp(autorizadoSistemaRedId));
        }

        public void GetBasesCuotasDCLRLC(FicheroRespuestaSiltraListDto selectedFichero)
        {
            // Void call, so Invoke is used without a result type and nothing comes back to the
            // caller.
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
