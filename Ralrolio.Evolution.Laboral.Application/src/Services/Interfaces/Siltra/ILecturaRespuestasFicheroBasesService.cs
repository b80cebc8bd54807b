/*
 * Builds on ILecturaFicheroSiltraService for single response files: MarcarFicheroComoLeido,
 * ObtenerEmpresas and ObtenerDetalles each take the file name as a string, and the first returns a
 * bool.
 */
using System;
using System.Collections.ObjectModel;

using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
    public interface ILecturaRespuestasFicheroBasesService : ILecturaFicheroSiltraService
    {
        bool MarcarFicheroComoLeido(string fichero);

        ObservableCollection<FicheroRespuestaEmpresaDto> ObtenerEmpresas(int? autorizadoSistemaRedId, string fichero, DateTime fechaPeriodo);

        /// <summary>
        /// Both ObtenerEmpresas and this member take a nullable autorizadoSistemaRedId; ccc
        /// defaults to null.
        /// </summary>
        ObservableCollection<FicheroRespuestaDetalleDto> ObtenerDetalles(int? autorizadoSistemaRedId, string fichero, string ccc = null);

        string ObtenerNombreEmpresaPorCCC(string ccc);
    }
}
