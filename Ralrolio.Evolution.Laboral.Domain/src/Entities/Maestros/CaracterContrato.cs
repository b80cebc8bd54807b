/*
 * Wraps a CaracterContratoEnum value as a persisted, data-contract-serialized entity, so a
 * contract can point to its character as an entity while the display text comes from the enum's
 * translation.
 */
#region

using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    [DataContract]
    public class CaracterContrato : Entity
    {
        /// <summary>
        /// </summary>
        protected internal CaracterContrato()
        {
        }

        /// <summary>
        /// </summary>
        [DataMember]
        [DomainSignature]
        [Clonable]
        public CaracterContratoEnum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Display text is the translated label of the enum value, not the raw enum member
            // name.
            return Value.GetTranslatedValue();
        }
    }
}
