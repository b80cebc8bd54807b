using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad TipoReduccionJornada
    /// </summary>
    public class TipoReduccionJornadaFactory
    {
        /// <summary>
        /// Método de creación de la entidad TipoReduccionJornada
        /// </summary>
        /// <param name="TipoReduccionJornada">Valor de la entidad que se crea.</param>
        /// <returns>La entidad creada</returns>
        public static TipoReduccionJornada CreateTipoReduccionJornada(TipoReduccionJornadaEnum TipoReduccionJornada)
        {
            // This entity lives in the Trabajadores namespace even though the factory sits under
            // Maestros, which is why that using directive is needed.
            return new TipoReduccionJornada(TipoReduccionJornada);
        }

        /// <summary>
        /// Método de creación de la entidad TipoReduccionJornada
        /// </summary>
        public static TipoReduccionJornada CreateTipoReduccionJornada()
        {
            // No reduction type is passed, so the value comes from the entity's parameterless
            // constructor.
            return new TipoReduccionJornada();
        }
    }
}
