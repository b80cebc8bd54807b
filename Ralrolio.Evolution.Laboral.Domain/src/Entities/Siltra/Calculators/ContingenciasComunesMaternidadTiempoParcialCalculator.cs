/*
 * Supplies a breakdown calculator whose base and amount are both fixed at zero. The payslip,
 * back-pay and settlement queries are only passed to the ImporteDesglosadoCalculator constructor
 * and are never read here.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class ContingenciasComunesMaternidadTiempoParcialCalculator : ImporteDesglosadoCalculator
    {
        public ContingenciasComunesMaternidadTiempoParcialCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos) :
            base(repositoryFactory, nominas, atrasos, finiquitos)
        {
        }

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
