using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    /// <summary>
    /// Métodos de creación de la entidad TiposituacionExclusionSocial
    /// </summary>
    public class TiposituacionExclusionSocialFactory
    {
        /// <summary>
        /// Método de creación de la entidad TiposituacionExclusionSocial
        /// </summary>
        /// <param name="TiposituacionExclusionSocial">Valor de la entidad que se crea.</param>
        /// <returns>La entidad creada</returns>
        public static TiposituacionExclusionSocial CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum TiposituacionExclusionSocial)
        {
            // The enum argument reaches the constructor unchecked, so it may be an integer outside
            // the enum's defined members.
            return new TiposituacionExclusionSocial(TiposituacionExclusionSocial);
        }

        /// <summary>
        /// Método de creación de la entidad TiposituacionExclusionSocial
        /// </summary>
        public static TiposituacionExclusionSocial CreateTiposituacionExclusionSocial()
        {
            // No exclusion situation is given, so the entity holds the default set by its
            // parameterless constructor.
            return new TiposituacionExclusionSocial();
        }
    }
}
