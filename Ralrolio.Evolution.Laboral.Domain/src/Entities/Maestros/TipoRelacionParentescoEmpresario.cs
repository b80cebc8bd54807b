/*
 * Wraps a T97Enum value from the Enums.Siltra namespace as an entity, built empty or from a given
 * value through constructors limited to this assembly and derived types.
 */
#region

using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    public class TipoRelacionParentescoEmpresario : Entity
    {
        /// <summary>
        /// </summary>
        protected internal TipoRelacionParentescoEmpresario()
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="TipoRelacionParentescoEmpresario"></param>
        protected internal TipoRelacionParentescoEmpresario(T97Enum TipoRelacionParentescoEmpresario)
        {
            // The parameter carries the class name but holds a T97Enum value.
            Value = TipoRelacionParentescoEmpresario;
        }

        /// <summary>
        /// </summary>
        public T97Enum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Returns the enum member name without translation.
            return Value.ToString();
        }
    }
}
