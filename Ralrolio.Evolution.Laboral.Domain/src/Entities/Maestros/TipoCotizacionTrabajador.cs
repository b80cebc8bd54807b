/*
 * Entity wrapping one TipoCotizacionTrabajadorEnum value, set by the second constructor. ToString
 * returns the enum member's name, or its number when the value is undefined.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class TipoCotizacionTrabajador : Entity
    {
        protected internal TipoCotizacionTrabajador()
        {
        }

        protected internal TipoCotizacionTrabajador(TipoCotizacionTrabajadorEnum TipoCotizacionTrabajador)
        {
            Value = TipoCotizacionTrabajador;
        }

        public TipoCotizacionTrabajadorEnum Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
