using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.FicherosSolicitud
{
    /// <summary>
    /// Proxy for draft request files. It adds no state of its own beyond what the constructor
    /// passes to the base.
    /// </summary>
    public class RemoteFicheroSolicitudBorradorService : RemoteFicheroSiltraService, IFicheroSolicitudBorradorService
    {
        public RemoteFicheroSolicitudBorradorService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Every argument, including the empresas list and the solicitudRecepcionRNT flag, is
        /// captured unchanged. Null or empty lists are not rejected here.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion, IList<EmpresaSolicitudBorradorDto> empresas, bool solicitudRecepcionRNT)
        {
            return Invoke<IFicheroSolicitudBorradorService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, liquidacion, empresas, solicitudRecepcionRNT));
        }

        /// <summary>
        /// Takes the same date range and liquidacion type as GenerarFichero, so the companies
        /// listed match what a later request would cover.
        /// </summary>
        public IList<EmpresaSolicitudBorradorDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion)
        {
            return Invoke<IFicheroSolicitudBorradorService, IList<EmpresaSolicitudBorradorDto>>(p => p.ObtenerEmpresas(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion));
        }
    }
}
