/*
 * Acts as a breakdown-amount calculator whose base and amount are both always zero, whatever
 * payroll, arrears and settlement queries it is built with. The constructor hands those queries to
 * the shared base and passes null for its last two arguments.
 */
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Siltra;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class AportacionServiciosComunesCalculator : ImporteDesglosadoCalculator
    {
        public AportacionServiciosComunesCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos,
                                                    IQueryable<ReciboFiniquito> finiquitos) : 
                                                   base(repositoryFactory, nominas, atrasos, finiquitos, null, null) { }

        /// <summary>
        /// Returns zero without reading any of the queries supplied to the constructor.
        /// </summary>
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
