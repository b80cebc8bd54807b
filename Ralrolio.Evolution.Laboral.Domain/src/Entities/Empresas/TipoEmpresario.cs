using System.Runtime.Serialization;

using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Tipo de Empresario
    /// </summary>
    /// <remarks>
    /// Entidad maestra
    /// </remarks>
    public class TipoEmpresario : Entity
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TipoEmpresario"/> class.
        /// </summary>
        protected internal TipoEmpresario()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Código del tipo de empresario.
        /// </summary>
        [DataMember]
        [DomainSignature]
        public string Codigo { get; set; }

        /// <summary>
        /// Tipo de empresario.
        /// </summary>
        [DataMember]
        public ETipoEmpresario Value { get; set; }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Returns the enum name of Value, not Codigo, even though Codigo is the domain signature.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString();
        }

        #endregion
    }
}
