using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;
using System;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// The inherited ComponerPeriodo and GetFicherosSiltraLectura still invoke the base contract.
    /// Only the four members below use ILecturaRespuestasFicheroBasesService.
    /// </summary>
    public class RemoteLecturaRespuestasFicheroBasesService : RemoteLecturaFicheroSiltraService, ILecturaRespuestasFicheroBasesService
    {
        public RemoteLecturaRespuestasFicheroBasesService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Returns the entity produced by the remote call. Nothing here checks nombreFichero before
        /// sending it.
        /// </summary>
        public FicheroSiltraLectura MarcarFicheroComoLeido(string nombreFichero)
        {
            return Invoke<ILecturaRespuestasFicheroBasesService, FicheroSiltraLectura>(p => p.MarcarFicheroComoLeido(nombreFichero));
        }

        /// <summary>
        /// ccc defaults to null and is forwarded as it is, so callers that omit it send null to the
        /// remote ObtenerDetalles.
        /// </summary>
        public ObservableCollection<FicheroRespuestaDetalleDto> ObtenerDetalles(AutorizadoSistemaRedDto autorizadoSistemaRed, string fichero, string ccc = null)
        {
            return Invoke<ILecturaRespuestasFicheroBasesService, ObservableCollection<FicheroRespuestaDetalleDto>>(p => p.ObtenerDetalles(autorizadoSistemaRed, fichero, ccc));
        }

        public ObservableCollection<FicheroRespuestaEmpresaDto> ObtenerEmpresas(AutorizadoSistemaRedDto autorizadoSistemaRed, string fichero, DateTime fechaPeriodo)
        {
            return Invoke<ILecturaRespuestasFicheroBasesService, ObservableCollection<FicheroRespuestaEmpresaDto>>(p => p.ObtenerEmpresas(autorizadoSistemaRed, fichero, fechaPeriodo));
        }

        public string ObtenerNombreEmpresaPorCCC(string ccc)
        {
            return Invoke<ILecturaRespuestasFicheroBasesService, string>(p => p.ObtenerNombreEmpresaPorCCC(ccc));
        }
    }
}
