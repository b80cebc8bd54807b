/*
 * Wraps a TiposituacionExclusionSocialEnum value as an entity, built empty or from an enum value.
 */
#region

using System;
using Ralrolio.Core.Domain.Entities;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    public class TiposituacionExclusionSocial : Entity
    {
        /// <summary>
        /// </summary>
        protected internal TiposituacionExclusionSocial()
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="TiposituacionExclusionSocial"></param>
        protected internal TiposituacionExclusionSocial(TiposituacionExclusionSocialEnum TiposituacionExclusionSocial)
        {
            // Stores the given enum value; nothing else is set.
            Value = TiposituacionExclusionSocial;
        }

        /// <summary>
        /// </summary>
        public TiposituacionExclusionSocialEnum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Shows the enum member name directly instead of a translated label, so the text does
            // not change with culture.
            return Value.ToString();
        }
    }
}
