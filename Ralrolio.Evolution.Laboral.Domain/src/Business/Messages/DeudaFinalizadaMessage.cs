/*
 * Carries a finished debt together with the id of the worker who owes it, as a plain message whose
 * properties can be set.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Messages
{
    public class DeudaFinalizadaMessage
    {
        public DeudaFinalizadaMessage(DeudaBase deuda, int trabajadorId)
        {
            Deuda = deuda;
            TrabajadorId = trabajadorId;
        }

        public DeudaBase Deuda { get; set; }
        public int TrabajadorId { get; set; }
    }
}
