/*
 * Describes a numbered band with an amount, a percentage and a remainder, and derives the amount
 * to take from it.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Calculos.Embargos
{
    internal class TramoEmbargo
    {
        private decimal? importeAEmbargar;

        public int Numero { get; set; }
        public decimal Importe { get; set; }
        /// <summary>
        /// Computed once as Importe × Porcentaje / 100 and then cached: 1000 at 30 gives 300, and
        /// later changes to Importe or Porcentaje leave it unchanged.
        /// </summary>
        public decimal ImporteAEmbargar
        {
            get
            {
                if (importeAEmbargar.HasValue)
                {
                    return importeAEmbargar.Value;
                }

                var porcentajeAAplicar = this.Porcentaje / 100;
                importeAEmbargar = this.Importe * porcentajeAAplicar;
                return importeAEmbargar.Value;
            }
        }
        public decimal Porcentaje { get; set; }
        public decimal Resto { get; set; }
    }
}
