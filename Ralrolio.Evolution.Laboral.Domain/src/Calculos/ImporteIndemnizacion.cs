/*
 * Result of an indemnity calculation, holding a date range, whole years and months, and days and
 * amounts split into taxable and non-taxable parts.
 */
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class ImporteIndemnizacion
    {
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
        public int Anyos { get; set; }
        public int Meses { get; set; }
        /// <summary>
        /// Derived, not stored, so set both day parts instead; for example 20 plus 13.5 gives 33.5.
        /// </summary>
        public decimal Dias { get { return this.DiasNoTributables + this.DiasTributables; } }
        public decimal ImporteTotal { get { return this.ImporteNoTributable + this.ImporteTributable; } }
        public decimal ImporteNoTributable { get; set; }
        public decimal ImporteTributable { get; set; }
        public int NumDiasXAnyo { get; set; }
        public decimal DiasTributables { get; set; }
        public decimal DiasNoTributables { get; set; }

        /// <summary>
        /// Only this assembly or subclasses can create instances.
        /// </summary>
        protected internal ImporteIndemnizacion()
        {
        }
    }
}
