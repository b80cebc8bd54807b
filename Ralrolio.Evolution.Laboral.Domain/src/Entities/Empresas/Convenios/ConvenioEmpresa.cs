using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Representa un convenio de empresa
    /// </summary>
    public class ConvenioEmpresa : Convenio
    {
        #region Constructors

        /// <summary>
        /// Public constructor, unlike the protected internal ones elsewhere. Centro is part of the
        /// domain signature, so the associated centre is part of this convenio's identity.
        /// </summary>
        public ConvenioEmpresa()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Centro asociado al convenio empresa.
        /// </summary>
        [ExplicitExpansion]
        [DomainSignature]
        public virtual Centro Centro { get; set; }

        #endregion
    }
}
