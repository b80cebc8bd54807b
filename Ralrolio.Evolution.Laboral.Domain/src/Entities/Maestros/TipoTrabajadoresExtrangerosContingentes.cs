/*
 * Entity wrapping one TipoTrabajadoresExtrangerosContingentesEnum value. Both constructors are
 * protected internal, and the second sets the value directly.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class TipoTrabajadoresExtrangerosContingentes : Entity
    {
        protected internal TipoTrabajadoresExtrangerosContingentes()
        {
        }

        protected internal TipoTrabajadoresExtrangerosContingentes(TipoTrabajadoresExtrangerosContingentesEnum TipoTrabajadoresExtrangerosContingentes)
        {
            Value = TipoTrabajadoresExtrangerosContingentes;
        }

        public TipoTrabajadoresExtrangerosContingentesEnum Value { get; set; }

        /// <summary>
        /// Returns the enum member name, or its numeric text when the value matches no member.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
