using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad TipoCotizacionTrabajador
    /// </summary>
    public class TipoCotizacionTrabajadorFactory
    {
        /// <summary>
        /// Método de creación de la entidad TipoCotizacionTrabajador
        /// </summary>
        /// <param name="TipoCotizacionTrabajador">Valor de la entidad que se crea.</param>
        /// <returns>La entidad creada</returns>
        public static TipoCotizacionTrabajador CreateTipoCotizacionTrabajador(TipoCotizacionTrabajadorEnum TipoCotizacionTrabajador)
        {
            // The enum argument is passed through without a check that it is a defined member, so
            // any integer cast to the enum is accepted.
            return new TipoCotizacionTrabajador(TipoCotizacionTrabajador);
        }

        /// <summary>
        /// Método de creación de la entidad TipoCotizacionTrabajador
        /// </summary>
        public static TipoCotizacionTrabajador CreateTipoCotizacionTrabajador()
        {
            // No worker contribution type is supplied here, so the value is left to the entity's
            // parameterless constructor.
            return new TipoCotizacionTrabajador();
        }
    }
}
