/*
 * Ties a worker-side contract clause to its master clause, adding a flag for whether it applies
 * and an ordering number.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class ClausulaContratoTrabajador : Entity
    {
        public ClausulaContratoTrabajador()
        {

        }

        /// <summary>
        /// Only this master reference carries the Clonable attribute; the flag and order number are
        /// plain values.
        /// </summary>
        [Clonable]
        public virtual ClausulaContrato ClausulaContratoMaestro { get; set; }
        public bool IsApplied { get; set; }
        public int NumeroOrden { get; set; }
    }
}
