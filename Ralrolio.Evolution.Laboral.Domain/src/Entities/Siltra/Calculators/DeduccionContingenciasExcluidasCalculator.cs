/*
 * Yields an amount equal to the total Importe of bonificaciones with Codigo 661 across the
 * nóminas, finiquitos and atrasos supplied, while the base is always zero. The nómina sum sets the
 * result, and the finiquito and atrasos sums are then added to it, so every matching line is
 * counted once.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    using System;
    using System.Linq;

    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

    using Ralrolio.Core.Domain;

    public class DeduccionContingenciasExcluidasCalculator : ImporteDesglosadoCalculator
    {
        public DeduccionContingenciasExcluidasCalculator(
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
            // Stays zero when every source is null, empty or has no code 661 line.
            decimal result = new decimal();
            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesNominas = this.Nominas.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 661))).AsQueryable();
                if (bonificacionesNominas != null && bonificacionesNominas.Count() > 0)
                {
                    result = bonificacionesNominas.Select(c => c.Importe).Sum();
                }
            }

            if (this.Finiquitos != null && this.Finiquitos.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesFiniquito = this.Finiquitos.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 661))).AsQueryable();
                if (bonificacionesFiniquito != null && bonificacionesFiniquito.Count() > 0)
                {
                    // Adds to the result rather than assigning it, so nóminas with lines of 10 and
                    // 5 plus a finiquito line of 3 give 18.
                    result += bonificacionesFiniquito.Select(c => c.Importe).Sum();
                }
            }
            if (this.Atrasos != null && this.Atrasos.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesAtrasos = this.Atrasos.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 661))).AsQueryable();
                if (bonificacionesAtrasos != null && bonificacionesAtrasos.Count() > 0)
                {
                    // Atrasos are added last, and a null or empty source is skipped, which leaves
                    // the sum of the others.
                    result += bonificacionesAtrasos.Select(c => c.Importe).Sum();
                }
            }
            return result;
        } 
    }
}
