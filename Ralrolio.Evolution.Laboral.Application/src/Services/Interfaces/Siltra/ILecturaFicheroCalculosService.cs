/*
 * Reads a calculation file, named by filename, for an authorised user into two
 * ObservableCollection results: concept detail and worker detail.
 */
using System.Collections.ObjectModel;

using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
    /// <summary>
    /// Reads a calculation file, returning concepts and worker detail through out parameters.
    /// </summary>
    public interface ILecturaFicheroCalculosService : ILecturaFicheroSiltraService
    {
        /// <summary>
        /// Gives both collections in one call; the two Obtener methods each return one of them.
        /// </summary>
        void LeerFicheroCalculos(int autorizadoSistemaRedId, string filename, out ObservableCollection<FicheroCalculoDetalleConceptosDto> conceptos, out ObservableCollection<FicheroCalculoDetalleTrabajadorDto> trabajadores);

        ObservableCollection<FicheroCalculoDetalleConceptosDto> ObtenerConceptosFicheroCalculos(int autorizadoSistemaRedId, string filename);

        /// <summary>
        /// Returns the same worker type that LeerFicheroCalculos gives through its last out
        /// parameter.
        /// </summary>
        ObservableCollection<FicheroCalculoDetalleTrabajadorDto> ObtenerTrabajadoresFicheroCalculos(int autorizadoSistemaRedId, string filename);
    }
}
