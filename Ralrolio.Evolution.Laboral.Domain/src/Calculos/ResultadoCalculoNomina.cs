/*
 * Bundles a computed Nomina with a flag saying whether calculation succeeded and an error message.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class ResultadoCalculoNomina
    {
        public Nomina Nomina { get; set; }
        public bool Calculado { get; set; }
        public string MensajeError { get; set; }
    }
}
