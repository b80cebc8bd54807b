/*
 * Entity that pairs one EAgenciaTributariaPresentacionIrpf value with a text description. Only
 * Value is marked as the domain signature, so Descripcion plays no part in it.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Forma de presentación
    /// </summary>
    public class AgenciaTributariaPresentacionIrpf : Entity
    {
        #region Constructors

        /// <summary>
        /// Protected internal, so only this assembly or a subclass can create instances.
        /// </summary>
        protected internal AgenciaTributariaPresentacionIrpf()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Valor.
        /// </summary>
        [DomainSignature]
        public EAgenciaTributariaPresentacionIrpf Value { get; set; }

        /// <summary>
        /// Descripcion del valor.
        /// </summary>
        public String Descripcion { get; set; }

        #endregion
    }
}
