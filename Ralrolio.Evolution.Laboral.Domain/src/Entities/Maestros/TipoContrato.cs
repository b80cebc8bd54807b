/*
 * Wraps a TipoContratoEnum value as a serializable entity; Contrato tests it first when choosing
 * an unemployment percentage, and Indefinido settles the result before any other rule runs.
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
    public class TipoContrato : Entity
    {
        /// <summary>
        /// </summary>
        protected internal TipoContrato()
        {
        }

        /// <summary>
        /// </summary>
        [DataMember]
        [DomainSignature]
        [Clonable]
        public TipoContratoEnum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Shows the translated label of the value.
            return Value.GetTranslatedValue();
        }
    }
}
