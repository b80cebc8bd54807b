/*
 * Per-worker view of an ImportePagaExtra that adds a total, a daily amount and a proportional
 * flag; only this assembly can create it.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    internal class ImportePagaExtraTrabajador
    {
        public decimal ImporteTotal { get; set; }
        public decimal ImporteDiario { get; set; }
        public bool IsProporcional { get; set; }
        public ImportePagaExtra ImportePagaExtra { get; set; }

        internal ImportePagaExtraTrabajador()
        {
        }
    }
}
