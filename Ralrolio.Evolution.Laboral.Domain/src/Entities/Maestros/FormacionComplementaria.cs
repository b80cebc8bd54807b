/*
 * Complementary training master entry with an integer Codigo, marked as domain signature and
 * clonable, and a Descripcion; both carry DataMember for serialization.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class FormacionComplementaria : Entity
    {
        /// <summary>
        /// Codigo
        /// </summary>
        [DomainSignature]
        [Clonable]
        [DataMember]
        public int Codigo
        {
            get;
            set;
        }

        /// <summary>
        /// Descripcion
        /// </summary>
        [DataMember]
        public string Descripcion
        {
            get;
            set;
        }
    }
}
