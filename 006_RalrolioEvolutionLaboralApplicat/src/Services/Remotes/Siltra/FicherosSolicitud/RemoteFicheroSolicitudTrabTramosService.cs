using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.FicherosSolicitud
{
    /// <summary>
    /// Proxy for IFicheroSolicitudTrabTramosService requests. It adds no state of its own.
    /// </summary>
    public class RemoteFicheroSolicitudTrabTramosService : RemoteFicheroSiltraService, IFicheroSolicitudTrabTramosService
    {
        public RemoteFicheroSolicitudTrabTramosService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// fechaControl is a separate date from the fechaInicio to fechaFin range; no relation
        /// between them is enforced here.
        /// </summary>
        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion, DateTime fechaControl, IList<EmpresaSolicitudTrabTramosDto> empresas)
        {
            return Invoke<IFicheroSolicitudTrabTramosService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, liquidacion, fechaControl, empresas));
        }

        /// <summary>
        /// Nothing is validated here, so a fechaInicio later than fechaFin still reaches the remote
        /// call.
        /// </summary>
        public IList<EmpresaSolicitudTrabTramosDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion)
        {
            return Invoke<IFicheroSolicitudTrabTramosService, IList<EmpresaSolicitudTrabTramosDto>>(p => p.ObtenerEmpresas(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion));
        }
    }
}
