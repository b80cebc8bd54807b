using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities
{
    /// <summary>
    /// Representa el departamento al que se le asocia trabajos/ordenanzas con su correspondiente participación
    /// </summary>
    public class DepartamentoAsociado : Entity
    {
        #region Constructors

        /// <summary>
        /// Reachable only within this assembly or from derived types.
        /// </summary>
        protected internal DepartamentoAsociado() : base() { }

        #endregion

        #region Properties

        /// <summary>
        /// Departamento.
        /// </summary>
        [Clonable]
        public virtual Departamento Departamento { get; set; }

        /// <summary>
        /// Participación completa del proyecto (100%).
        /// </summary>
        public decimal Participacion { get; set; }

        /// <summary>
        /// Fecha de comienzo.
        /// </summary>
        public DateTime? FechaInicio { get; set; }

        /// <summary>
        /// Fecha de fin.
        /// </summary>
        public DateTime? FechaFin { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Participacion is printed as stored, with at most two decimals and the current culture's
        /// separator. For example, Ventas with 33.333 gives "Ventas (33.33%)" and with 50 gives
        /// "Ventas (50%)". With no Departamento the result is just " (50%)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1}%)", (Departamento == null ? string.Empty : Departamento.Descripcion),
                                               string.Format("{0:0.##}", Participacion));
        }

        #endregion
    }
}
