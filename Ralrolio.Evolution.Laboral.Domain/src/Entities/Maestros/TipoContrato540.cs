/*
 * Wraps a TipoContrato540Enum value as an entity that can be built empty or straight from the
 * enum.
 */
#region

using System;
using Ralrolio.Core.Domain.Entities;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    public class TipoContrato540 : Entity
    {
        /// <summary>
        /// </summary>
        protected internal TipoContrato540()
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="TipoContrato540"></param>
        protected internal TipoContrato540(TipoContrato540Enum TipoContrato540)
        {
            // Sets the value from the argument; the parameter name hides the type name inside this
            // constructor.
            Value = TipoContrato540;
        }

        /// <summary>
        /// </summary>
        public TipoContrato540Enum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Returns the raw enum member name, with no translation.
            return Value.ToString();
        }
    }
}
