/*
 * An entity around a single GrupoCotizacionEnum value, with no other data or behaviour.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class GrupoCotizacion : Entity
    {
        protected internal GrupoCotizacion() { }

        public GrupoCotizacionEnum Value { get; set; }
    }
}
