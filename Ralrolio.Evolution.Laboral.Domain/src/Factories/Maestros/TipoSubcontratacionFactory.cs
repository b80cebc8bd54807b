using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad TipoSubcontratacion
    /// </summary>
    public class TipoSubcontratacionFactory
    {
        /// <summary>
        /// Método de creación de la entidad TipoSubcontratacion
        /// </summary>
        /// <param name="TipoSubcontratacion">Valor de la entidad que se crea.</param>
        /// <returns>La entidad creada</returns>
        public static TipoSubcontratacion CreateTipoSubcontratacion(TipoSubcontratacionEnum TipoSubcontratacion)
        {
            // Any value of the enum type is passed to the constructor, including undefined
            // integers produced by a cast.
            return new TipoSubcontratacion(TipoSubcontratacion);
        }

        /// <summary>
        /// Método de creación de la entidad TipoSubcontratacion
        /// </summary>
        public static TipoSubcontratacion CreateTipoSubcontratacion()
        {
            // Builds the entity without a subcontracting type; the value it holds comes from the
            // parameterless constructor.
            return new TipoSubcontratacion();
        }
    }
}
