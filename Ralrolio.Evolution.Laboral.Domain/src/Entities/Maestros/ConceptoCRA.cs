/*
 * Holds a serializable code and description pair with two boolean flags, InclusionBBCC and
 * ExclusionBBCC. It can be built empty, from a code and description, or from an identifier alone.
 */
#region

using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    [DataContract]
    public class ConceptoCRA : Entity
    {
        /// <summary>
        /// </summary>
        protected internal ConceptoCRA()
        {
        }

        /// <summary>
        /// Public constructor; both flags keep their default false value.
        /// </summary>
        public ConceptoCRA(string codigo, string descripcion)
        {
            Codigo = codigo;
            Descripcion = descripcion;
        }

        /// <summary>
        /// Chains to the parameterless constructor before setting Id, leaving Codigo and
        /// Descripcion null.
        /// </summary>
        protected internal ConceptoCRA(Int32 id)
            : this()
        {
            Id = id;
        }

        /// <summary>
        /// </summary>
        [DataMember]
        public String Codigo { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public String Descripcion { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean InclusionBBCC { get; set; }

        /// <summary>
        /// </summary>
        [DataMember]
        public Boolean ExclusionBBCC { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Only the code is shown, so a null Codigo yields null.
            return Codigo;
        }
    }
}
