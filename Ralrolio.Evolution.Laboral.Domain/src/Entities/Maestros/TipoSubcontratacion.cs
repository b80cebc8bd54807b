/*
 * Entity wrapping one TipoSubcontratacionEnum value, set by the second constructor. ToString
 * returns the member name, or the number for an undefined value.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class TipoSubcontratacion : Entity
    {
        protected internal TipoSubcontratacion()
        {
        }

        protected internal TipoSubcontratacion(TipoSubcontratacionEnum TipoSubcontratacion)
        {
            Value = TipoSubcontratacion;
        }

        public TipoSubcontratacionEnum Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
