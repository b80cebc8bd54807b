/*
 * Forwards calculation-request operations through the inherited Invoke helper, each method
 * wrapping a lambda that calls the same-named member with unchanged arguments. Both GenerarFichero
 * overloads and ObtenerEmpresas name IFicheroSolicitudCalculosService as the contract, while the
 * six shared lookups and actions name IFicheroSiltraService. Overload resolution on the caller's
 * arguments picks which GenerarFichero form is sent on. The class holds no state and needs no call
 * order.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.FicherosSolicitud
{
    /// <summary>
    /// The two GenerarFichero overloads differ in input. One takes a date range, periodoDeDevengo
    /// and companies; the other takes only earlier response files.
    /// </summary>
    public class RemoteFicheroSolicitudCalculosService : RemoteFicheroSiltraService, IFicheroSolicitudCalculosService
    {
        /// <summary>
        /// The configuration provider is handed to the base class; nothing is stored here.
        /// </summary>
        public RemoteFicheroSolicitudCalculosService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// periodoDeDevengo is a separate DateTime from fechaInicio and fechaFin. It is forwarded
        /// without being compared to that range, so a value outside it still reaches Invoke.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion, DateTime periodoDeDevengo, IList<EmpresaSolicitudCalculosDto> empresas)
        {
            // Inside the lambda, the seven arguments resolve to the contract's seven-parameter
            // overload, matching the one declared here.
            return Invoke<IFicheroSolicitudCalculosService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, liquidacion, periodoDeDevengo, empresas));
        }

        /// <summary>
        /// ficherosRespuesta is forwarded as given, so an empty or null list reaches the contract
        /// unchanged.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, IList<FicheroRespuestaSiltraListDto> ficherosRespuesta)
        {
            return Invoke<IFicheroSolicitudCalculosService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, ficherosRespuesta));
        }

        /// <summary>
        /// The element type is EmpresaSolicitudCalculosDto, the same one the first GenerarFichero
        /// overload takes. Items returned here can therefore be sent back as empresas once copied
        /// into an IList.
        /// </summary>
        public IEnumerable<EmpresaSolicitudCalculosDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion)
        {
            return Invoke<IFicheroSolicitudCalculosService, IEnumerable<EmpresaSolicitudCalculosDto>>(p => p.ObtenerEmpresas(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion));
        }

        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            // Shared lookup forwarded to IFicheroSiltraService, not to the calculation contract.
            return Invoke<IFicheroSiltraService, IList<AutorizadoSistemaRedDto>>(p => p.GetAutorizadosSistemaRed());
        }

        public void EjecutarSiltraApp(int autorizadoSistemaRedId)
        {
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
