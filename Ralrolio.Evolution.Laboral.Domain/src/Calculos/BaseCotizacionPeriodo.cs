/*
 * Holds a payroll together with its contributed days and contribution base for one period.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class BaseCotizacionPeriodo
    {
        public Nomina Nomina { get; set; }

        public decimal DiasCotizados { get; set; }

        public decimal BaseCotizacion { get; set; }

    }
}
