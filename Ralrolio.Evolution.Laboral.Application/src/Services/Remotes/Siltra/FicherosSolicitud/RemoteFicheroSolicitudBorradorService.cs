/*
 * Forwards each draft-request operation to a contract through the inherited Invoke helper. Each
 * method passes Invoke a lambda that calls the same-named member with the caller's arguments
 * unchanged, and returns whatever Invoke yields. GenerarFichero and ObtenerEmpresas name
 * IFicheroSolicitudBorradorService as the contract. The six shared lookups and actions name
 * IFicheroSiltraService, so Invoke's first type argument decides which contract serves each call.
 * Nothing is cached or checked between calls, and no call order is required here.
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
    /// Proxy for draft request files. It adds no state of its own beyond what the constructor
    /// passes to the base.
    /// </summary>
    public class RemoteFicheroSolicitudBorradorService : RemoteFicheroSiltraService, IFicheroSolicitudBorradorService
    {
        /// <summary>
        /// The only dependency goes straight to the base class; this class keeps no reference of
        /// its own to it.
        /// </summary>
        public RemoteFicheroSolicitudBorradorService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// aceptarBasesMesAnterior defaults to true, and the default is filled in at the call site.
        /// A caller that omits it sends true through the lambda exactly as if it had passed true.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion, IList<EmpresaSolicitudBorradorDto> empresas, bool solicitudRecepcionRNT, bool aceptarBasesMesAnterior = true)
        {
            // The lambda captures all eight arguments as they are. The empresas list is passed as
            // a reference and not copied here, so the contract sees the caller's own list.
            return Invoke<IFicheroSolicitudBorradorService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, liquidacion, empresas, solicitudRecepcionRNT, aceptarBasesMesAnterior));
        }

        /// <summary>
        /// Takes the same date range and liquidacion type as GenerarFichero, so the companies
        /// listed match what a later request would cover.
        /// </summary>
        public IEnumerable<EmpresaSolicitudBorradorDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion)
        {
            return Invoke<IFicheroSolicitudBorradorService, IEnumerable<EmpresaSolicitudBorradorDto>>(p => p.ObtenerEmpresas(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion));
        }

        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            // The shared members use IFicheroSiltraService rather than the draft contract as
            // Invoke's type argument. Every proxy in this document forwards them to that same
            // contract.
            return Invoke<IFicheroSiltraService, IList<AutorizadoSistemaRedDto>>(p => p.GetAutorizadosSistemaRed());
        }

        public void EjecutarSiltraApp(int autorizadoSistemaRedId)
        {
            // Void members use the Invoke overload with a single type argument, so the caller gets
            // no result back.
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
