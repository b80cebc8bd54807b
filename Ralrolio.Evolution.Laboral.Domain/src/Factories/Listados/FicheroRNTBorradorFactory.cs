using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Listados
{
    /// <summary>
    /// Métodos de creación de la entidad FicheroRNTBorrador
    /// </summary>
    public class FicheroRNTBorradorFactory
    {
        /// <summary>
        /// Método de creación de la entidad FicheroRNTBorrador
        /// </summary>
        /// <param name="ficheroRespuesta">Nombre del fichero de respuesta de la petición</param>
        /// <returns>La entidad creada</returns>
        public static FicheroRNTBorrador CreateFicheroRNTBorrador(string ficheroRespuesta)
        {
            // Every draft built here starts as confirmed, so callers needing an unconfirmed draft
            // must reset Confirmado afterwards; a null or empty file name is stored as given.
            return new FicheroRNTBorrador { FicheroRespuesta = ficheroRespuesta, Confirmado = true };
        }
    }
}
