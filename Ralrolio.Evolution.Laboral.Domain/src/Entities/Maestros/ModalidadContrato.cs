/*
 * Pairs a string Codigo with a ModalidadContratoEnum value, both in the domain signature; Contrato
 * checks the enum value to decide whether a non-indefinite contract still takes the indefinite
 * unemployment rate.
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
    public class ModalidadContrato : Entity
    {
        /// <summary>
        /// </summary>
        protected internal ModalidadContrato()
        {
        }

        /// <summary>
        /// </summary>
        [DataMember]
        [DomainSignature]
        [Clonable]
        public String Codigo { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        [DomainSignature]
        [Clonable]
        public ModalidadContratoEnum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Only the translated enum value is shown; Codigo is left out of the display text.
            return Value.GetTranslatedValue();
        }
    }
}
