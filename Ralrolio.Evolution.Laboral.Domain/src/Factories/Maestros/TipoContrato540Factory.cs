using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad TipoContrato540
    /// </summary>
    public class TipoContrato540Factory
    {
        /// <summary>
        /// Método de creación de la entidad TipoContrato540
        /// </summary>
        /// <param name="TipoContrato540">Valor de la entidad que se crea.</param>
        /// <returns>La entidad creada</returns>
        public static TipoContrato540 CreateTipoContrato540(TipoContrato540Enum TipoContrato540)
        {
            // The enum value is forwarded to the constructor without being checked against the
            // enum's defined members.
            return new TipoContrato540(TipoContrato540);
        }

        /// <summary>
        /// Método de creación de la entidad TipoContrato540
        /// </summary>
        public static TipoContrato540 CreateTipoContrato540()
        {
            // Creates the entity without a contract type, leaving it at the value the
            // parameterless constructor sets.
            return new TipoContrato540();
        }
    }
}
