using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad TipoMujerReincorporada
    /// </summary>
    public class TipoMujerReincorporadaFactory
    {
        /// <summary>
        /// Método de creación de la entidad TipoMujerReincorporada
        /// </summary>
        /// <param name="TipoMujerReincorporada">Valor de la entidad que se crea.</param>
        /// <returns>La entidad creada</returns>
        public static TipoMujerReincorporada CreateTipoMujerReincorporada(TipoMujerReincorporadaEnum TipoMujerReincorporada)
        {
            // The argument goes straight into the constructor, so values of the enum type that are
            // not named members are not rejected here.
            return new TipoMujerReincorporada(TipoMujerReincorporada);
        }

        /// <summary>
        /// Método de creación de la entidad TipoMujerReincorporada
        /// </summary>
        public static TipoMujerReincorporada CreateTipoMujerReincorporada()
        {
            // No reincorporation type is given, so the resulting value is whatever the
            // parameterless constructor sets.
            return new TipoMujerReincorporada();
        }
    }
}
