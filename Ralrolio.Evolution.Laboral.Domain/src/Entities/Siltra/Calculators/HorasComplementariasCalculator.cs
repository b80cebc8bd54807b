using Ralrolio.Core.Domain;
using System.Linq.Expressions;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators {
    /// <summary>
    /// Calculador horas complementarias.
    /// </summary>
    public class HorasComplementariasCalculator : ImporteDesglosadoCalculator {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="repositoryFactory"></param>
        /// <param name="nominas"></param>
        /// <param name="atrasos"></param>
        /// <param name="finiquitos"></param>
        public HorasComplementariasCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas,
            IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null) {
        }

        /// <summary>
        /// Implementa la calculadora.
        /// </summary>
        /// <returns></returns>
        public override decimal CalcularBase() {
            // Complementary hours always report a zero base, whatever payslips, arrears or
            // settlement receipts were passed in.
            return decimal.Zero;
        }

        /// <summary>
        /// Implementa la calculadora.
        /// </summary>
        /// <returns></returns>
        public override decimal CalcularImporte() {
            // The amount is likewise always zero, so this concept adds nothing to the report
            // totals.
            return decimal.Zero;
        }
    }
}
