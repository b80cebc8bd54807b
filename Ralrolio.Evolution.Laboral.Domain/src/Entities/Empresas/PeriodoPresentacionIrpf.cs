using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Forma de presentación
    /// </summary>
    public class PeriodoPresentacionIrpf : Entity
    {
        #region Constructors

        /// <summary>
        /// Identity rests on Value alone through the domain signature; Descripcion does not affect
        /// equality.
        /// </summary>
        protected internal PeriodoPresentacionIrpf()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Valor.
        /// </summary>
        [DomainSignature]
        public EPeriodoPresentacionIrpf Value { get; set; }

        /// <summary>
        /// Descripcion del valor.
        /// </summary>
        public String Descripcion { get; set; }

        #endregion
    }
}
