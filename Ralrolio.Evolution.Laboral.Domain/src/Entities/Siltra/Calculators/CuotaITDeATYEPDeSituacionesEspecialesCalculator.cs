/*
 * Reports zero for both the base and the amount, whatever nóminas, atrasos and finiquitos it is
 * built with. Of its constructor arguments, only the repository factory and these three sources
 * reach the base class, and the remaining base arguments are null.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    using System;
    using System.Linq;

    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

    using Ralrolio.Core.Domain;

    public class CuotaITDeATYEPDeSituacionesEspecialesCalculator : ImporteDesglosadoCalculator
    {
        public CuotaITDeATYEPDeSituacionesEspecialesCalculator(
            IRepositoryFactory repositoryFactory, DateTime fechaInicio, DateTime fechaFin,
            string nombreEmpresa, string Ccc, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos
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
