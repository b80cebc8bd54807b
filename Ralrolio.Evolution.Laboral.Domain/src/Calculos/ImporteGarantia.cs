/*
 * Plain mutable holder for an amount, a BDG value, a quantity and a TipoGarantiaItEnum kind, with
 * no logic of its own.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    internal class ImporteGarantia
    {
        public decimal Importe{ get; set; }
        public decimal BDG { get; set; }
        public decimal Cantidad { get; set; }
        public TipoGarantiaItEnum Tipo { get; set; }
    }
}
