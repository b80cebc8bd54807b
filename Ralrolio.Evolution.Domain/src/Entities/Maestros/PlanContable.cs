using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A chart of accounts; an account (<see cref="CuentaContable"/>) keeps the id of its plan.
    /// </summary>
    public class PlanContable : Entity
    {
        protected internal PlanContable()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
