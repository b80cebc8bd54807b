/*
 * Ties one Trabajador and its Ficha to an ERE, with the transaction type, a TipoProcedimiento and
 * the worker's DatosCalendarioTrabajadorERE, which carries a TipoProcedimiento of its own.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE
{
    public class TrabajadorERE : Entity
    {
        public TipoTransaccionEnum TipoTransaccion { get; set; }

        public TipoProcedimientoEnum TipoProcedimiento { get; set; }

        public virtual DatosCalendarioTrabajadorERE DatosCalendario { get; set; }

        public virtual Ficha Ficha { get; set; }

        public virtual Trabajador Trabajador { get; set; }
    }
}
