/*
 * Reports zero for both the base and the amount, regardless of the nóminas, atrasos and finiquitos
 * it receives.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    using System.Linq;

    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

    using Ralrolio.Core.Domain;

    public class DeduccionColaboracionVoluntariaCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// The repository factory and the three payroll sources go to the base class, and its three
        /// remaining arguments are null.
        /// </summary>
        public DeduccionColaboracionVoluntariaCalculator(
            IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos
            ): base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {

        }
        public override decimal CalcularBase()
        {
            return decimal.Zero;
        }

        public override decimal CalcularImporte()
        {
            return decimal.Zero;
        } 
    }
}
