/*
 * Fills the same calculator slot as the other ImporteDesglosadoCalculator types, but both
 * overrides return zero whatever records the constructor receives.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class PercepcionesCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// All four arguments are passed straight to the base constructor.
        /// </summary>
        public PercepcionesCalculator
        (
            Ralrolio.Core.Domain.IRepositoryFactory repositoryFactory,
            System.Linq.IQueryable<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina> nominas,
            System.Linq.IQueryable<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Atraso> atrasos,
            System.Linq.IQueryable<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.ReciboFiniquito> finiquitos
        ) : base(repositoryFactory, nominas, atrasos, finiquitos) { }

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
