/*
 * Yields zero for both the contribution base and the contribution amount, whatever payrolls,
 * arrears or settlement receipts it receives.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class ITDeATMaternidadParcialCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Passes null for the last three base arguments, where the accident calculator passes
        /// liquidations and a DCL type.
        /// </summary>
        public ITDeATMaternidadParcialCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, 
            IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null) { }

        public override decimal CalcularBase()
        {
            return 0;
        }

        public override decimal CalcularImporte()
        {
            return 0;
        }
    }
}
