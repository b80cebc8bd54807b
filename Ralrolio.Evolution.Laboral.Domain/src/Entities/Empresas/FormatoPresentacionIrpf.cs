using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Forma de presentación
    /// </summary>
    public class FormatoPresentacionIrpf : Entity
    {
        #region Constructors

        /// <summary>
        /// Value carries the domain signature, so two instances with the same Value count as the
        /// same entity.
        /// </summary>
        protected internal FormatoPresentacionIrpf()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Valor.
        /// </summary>
        [DomainSignature]
        public EFormatoPresentacionIrpf Value { get; set; }

        /// <summary>
        /// Descripcion del valor.
        /// </summary>
        public string Descripcion { get; set; }

        #endregion
    }
}
