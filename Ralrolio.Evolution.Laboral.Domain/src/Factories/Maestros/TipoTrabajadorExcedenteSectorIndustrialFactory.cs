using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad TipoTrabajadorExcedenteSectorIndustrial
    /// </summary>
    public class TipoTrabajadorExcedenteSectorIndustrialFactory
    {
        /// <summary>
        /// Método de creación de la entidad TipoTrabajadorExcedenteSectorIndustrial
        /// </summary>
        /// <param name="TipoTrabajadorExcedenteSectorIndustrial">Valor de la entidad que se crea.</param>
        /// <returns>La entidad creada</returns>
        public static TipoTrabajadorExcedenteSectorIndustrial CreateTipoTrabajadorExcedenteSectorIndustrial(TipoTrabajadorExcedenteSectorIndustrialEnum TipoTrabajadorExcedenteSectorIndustrial)
        {
            // Any value of the enum type is forwarded to the constructor, including undefined
            // integers produced by a cast.
            return new TipoTrabajadorExcedenteSectorIndustrial(TipoTrabajadorExcedenteSectorIndustrial);
        }

        /// <summary>
        /// Método de creación de la entidad TipoTrabajadorExcedenteSectorIndustrial
        /// </summary>
        public static TipoTrabajadorExcedenteSectorIndustrial CreateTipoTrabajadorExcedenteSectorIndustrial()
        {
            // No surplus-worker type is supplied, so the value is left to the parameterless
            // constructor.
            return new TipoTrabajadorExcedenteSectorIndustrial();
        }
    }
}
