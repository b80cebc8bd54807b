/*
 * Wraps a TipoCausaCambioPuestoTrabajoEnum value as an entity whose constructors are reachable
 * only from this assembly or from derived types.
 */
#region

using System;
using Ralrolio.Core.Domain.Entities;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    public class TipoCausaCambioPuestoTrabajo : Entity
    {
        /// <summary>
        /// </summary>
        protected internal TipoCausaCambioPuestoTrabajo()
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="TipoCausaCambioPuestoTrabajo"></param>
        protected internal TipoCausaCambioPuestoTrabajo(TipoCausaCambioPuestoTrabajoEnum TipoCausaCambioPuestoTrabajo)
        {
            // The parameter shares the class name; inside the constructor it refers to the
            // argument, not the type.
            Value = TipoCausaCambioPuestoTrabajo;
        }

        /// <summary>
        /// </summary>
        public TipoCausaCambioPuestoTrabajoEnum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Uses the enum's own member name, not a translated label.
            return Value.ToString();
        }
    }
}
