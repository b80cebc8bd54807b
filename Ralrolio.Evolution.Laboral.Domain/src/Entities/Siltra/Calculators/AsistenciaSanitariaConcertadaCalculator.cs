/*
 * Acts as a breakdown-amount calculator that reports a zero base and a zero amount. The payroll,
 * arrears and settlement queries are only forwarded to the base class, with null for its last two
 * arguments.
 */
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class AsistenciaSanitariaConcertadaCalculator : ImporteDesglosadoCalculator
    {
        public AsistenciaSanitariaConcertadaCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos) :
                                                      base(repositoryFactory, nominas, atrasos, finiquitos, null, null) { }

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
