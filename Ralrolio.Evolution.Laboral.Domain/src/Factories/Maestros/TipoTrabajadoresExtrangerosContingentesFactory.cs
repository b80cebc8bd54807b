 using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad TipoTrabajadoresExtrangerosContingentes
    /// </summary>
    public class TipoTrabajadoresExtrangerosContingentesFactory
    {
        /// <summary>
        /// Método de creación de la entidad TipoTrabajadoresExtrangerosContingentes
        /// </summary>
        /// <param name="TipoTrabajadoresExtrangerosContingentes">Valor de la entidad que se crea.</param>
        /// <returns>La entidad creada</returns>
        public static TipoTrabajadoresExtrangerosContingentes CreateTipoTrabajadoresExtrangerosContingentes(TipoTrabajadoresExtrangerosContingentesEnum TipoTrabajadoresExtrangerosContingentes)
        {
            // The enum value is handed to the entity constructor unchecked, so a cast integer that
            // is outside the enum's defined members reaches the entity unchanged.
            return new TipoTrabajadoresExtrangerosContingentes(TipoTrabajadoresExtrangerosContingentes);
        }

        /// <summary>
        /// Método de creación de la entidad TipoTrabajadoresExtrangerosContingentes
        /// </summary>
        public static TipoTrabajadoresExtrangerosContingentes CreateTipoTrabajadoresExtrangerosContingentes()
        {
            // The entity is built without a classification value, so it holds whatever default the
            // parameterless constructor gives.
            return new TipoTrabajadoresExtrangerosContingentes();
        }
    }
}
