using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Representa al concepto salarial del convenio
    /// </summary>
    [DataContract]
    public class ConceptoSalarialConvenio : ConceptoSalarial
    {
        #region Constructors

        /// <summary>
        /// Adds only the code used by external systems to the base salary concept.
        /// </summary>
        protected internal ConceptoSalarialConvenio()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Código en los externos asociados.
        /// </summary>
        [DataMember]
        public int? CodigoWebExterno { get; set; }

        #endregion
    }
}
