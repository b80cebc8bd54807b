/*
 * Yields an amount by summing the Importe of payroll bonificaciones whose Codigo is 660, while the
 * base is always zero. The nóminas, finiquitos and atrasos given to the constructor are checked in
 * that order. Each source that holds at least one matching bonificación sets the result to its own
 * sum. A later source therefore replaces an earlier total rather than adding to it.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    using System;
    using System.Linq;

    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

    using Ralrolio.Core.Domain;

    public class CotizacionAdicionalCoefRedEdadJubilacionCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Only the repository factory and the three payroll sources are passed on, and the other
        /// base arguments are given as null.
        /// </summary>
        public CotizacionAdicionalCoefRedEdadJubilacionCalculator(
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
            decimal result = new decimal();
            // Example: nóminas with 660 lines of 10 and 5 plus atrasos with one line of 3 give 3,
            // because the atrasos sum is assigned last; with no matching line anywhere the result
            // stays zero.
            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesNominas = this.Nominas.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 660))).AsQueryable();
                if (bonificacionesNominas != null && bonificacionesNominas.Count() > 0)
                {
                    result = bonificacionesNominas.Select(c => c.Importe).Sum();
                }
            }

            if (this.Finiquitos != null && this.Finiquitos.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesFiniquito = this.Finiquitos.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 660))).AsQueryable();
                if (bonificacionesFiniquito != null && bonificacionesFiniquito.Count() > 0)
                {
                    result = bonificacionesFiniquito.Select(c => c.Importe).Sum();
                }
            }
            if (this.Atrasos != null && this.Atrasos.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesAtrasos = this.Atrasos.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 660))).AsQueryable();
                if (bonificacionesAtrasos != null && bonificacionesAtrasos.Count() > 0)
                {
                    result = bonificacionesAtrasos.Select(c => c.Importe).Sum();
                }
            }
            return result;
        }
    }
}
