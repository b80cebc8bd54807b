using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.FicherosSolicitud
{
    /// <summary>
    /// The two GenerarFichero overloads differ in input. One takes a date range, periodoDeDevengo
    /// and companies; the other takes only earlier response files.
    /// </summary>
    public class RemoteFicheroSolicitudCalculosService : RemoteFicheroSiltraService, IFicheroSolicitudCalculosService
    {
        public RemoteFicheroSolicitudCalculosService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion, DateTime periodoDeDevengo, IList<EmpresaSolicitudCalculosDto> empresas)
        {
            // periodoDeDevengo is passed separately from fechaInicio and fechaFin, and nothing
            // here ties it to that range.
            return Invoke<IFicheroSolicitudCalculosService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, liquidacion, periodoDeDevengo, empresas));
        }

        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, IList<FicheroRespuestaSiltraListDto> ficherosRespuesta)
        {
            // Each lambda calls the contract overload with the same signature. An empty or null
            // ficherosRespuesta list is forwarded as it is.
            return Invoke<IFicheroSolicitudCalculosService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, ficherosRespuesta));
        }

        public IList<EmpresaSolicitudCalculosDto> ObtenerEmpresas(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionEnum liquidacion)
        {
            return Invoke<IFicheroSolicitudCalculosService, IList<EmpresaSolicitudCalculosDto>>(p => p.ObtenerEmpresas(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion));
        }
    }
}
