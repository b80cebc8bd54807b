/*
 * Mutable record of how one PagaExtra is paid in a calculation: its full and prorated amounts, how
 * it is prorated and distributed, and whether it is paid in the period.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class ImportePagaExtra
    {
        public PagaExtra PagaExtra { get; set; }
        public decimal ImporteTotal { get; set; }
        public decimal ImporteProrrateado { get; set; }
        public decimal ImporteProrreateadoAAbonar { get; set; }
        public TipoProrarrateo TipoProrrateo { get; set; }
        public DistribucionPagasExtra TipoDistribucion { get; set; }
        public bool SeAbonaEnElPeriodo { get; set; }
        public decimal Dias { get; set; }
        public bool PagaRegularizada { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        public IList<Concepto> ConceptosAsociados { get; set; }
    }
}
