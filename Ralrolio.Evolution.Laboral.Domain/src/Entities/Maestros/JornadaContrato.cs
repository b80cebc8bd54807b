/*
 * Wraps a JornadaContratoEnum value as a serializable entity; Contrato reads that value in
 * PorcentajeDesempleo to tell part-time Temporal contracts apart from the rest.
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
    public class JornadaContrato : Entity
    {
        /// <summary>
        /// </summary>
        protected internal JornadaContrato()
        {
        }

        /// <summary>
        /// </summary>
        [DataMember]
        [DomainSignature]
        [Clonable]
        public JornadaContratoEnum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Displays the translated label of the enum value.
            return Value.GetTranslatedValue();
        }
    }
}
