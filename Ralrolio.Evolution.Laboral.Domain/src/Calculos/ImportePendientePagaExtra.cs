/*
 * Simple record of the days and amount still owed for one PagaExtra.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class ImportePendientePagaExtra
    {
        public PagaExtra PagaExtra { get; set; }
        public decimal Dias { get; set; }
        public decimal Importe { get; set; }

        public ImportePendientePagaExtra()
        {
        }

        /// <summary>
        /// Copies the three values as given, with no checks; the parameterless constructor leaves
        /// them at their defaults.
        /// </summary>
        public ImportePendientePagaExtra(PagaExtra pagaExtra, decimal dias, decimal importe)
        {
            this.PagaExtra = pagaExtra;
            this.Dias = dias;
            this.Importe = importe;
        }
    }
}
