/*
 * Computes both a base and an amount from the bonificaciones whose Codigo is 659 in the nóminas,
 * finiquitos and atrasos given to the constructor. CalcularBase sums their Valor and
 * CalcularImporte sums their Importe. Both methods use the same source order and the same filter,
 * so the two results come from the same set of lines. In each method, a source with at least one
 * matching line replaces the running result with its own sum. The last such source among nóminas,
 * finiquitos and atrasos therefore decides the value.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    using System;
    using System.Linq;

    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

    using Ralrolio.Core.Domain;

    public class CotizacionEspecialSolidaridadCalculator : ImporteDesglosadoCalculator
    {
        public CotizacionEspecialSolidaridadCalculator(
            IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos
            ): base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {

        }
        public override decimal CalcularBase()
        {
            // Starts at zero, which is returned when every source is null, empty or has no code
            // 659 line.
            decimal result = new decimal();
            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                // Every nómina is flattened into its matching bonificaciones, and nóminas without
                // any contribute nothing.
                IQueryable<BonificacionNomina> bonificacionesNominas = this.Nominas.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 659))).AsQueryable();
                if (bonificacionesNominas != null && bonificacionesNominas.Count() > 0)
                {
                    result = bonificacionesNominas.Select(c => c.Valor).Sum();
                }
            }

            // Example: nóminas with Valor 100 and finiquitos with Valor 40 yield 40, because this
            // assignment replaces the nómina sum.
            if (this.Finiquitos != null && this.Finiquitos.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesFiniquito = this.Finiquitos.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 659))).AsQueryable();
                if (bonificacionesFiniquito != null && bonificacionesFiniquito.Count() > 0)
                {
                    result = bonificacionesFiniquito.Select(c => c.Valor).Sum();
                }
            }
            if (this.Atrasos != null && this.Atrasos.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesAtrasos = this.Atrasos.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 659))).AsQueryable();
                if (bonificacionesAtrasos != null && bonificacionesAtrasos.Count() > 0)
                {
                    result = bonificacionesAtrasos.Select(c => c.Valor).Sum();
                }
            }
            return result;
        }

        public override decimal CalcularImporte()
        {
            // Walks the sources the same way as CalcularBase but sums Importe, so the source that
            // decides the base also decides the amount.
            decimal result = new decimal();
            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesNominas = this.Nominas.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 659))).AsQueryable();
                if (bonificacionesNominas != null && bonificacionesNominas.Count() > 0)
                {
                    result = bonificacionesNominas.Select(c => c.Importe).Sum();
                }
            }

            if (this.Finiquitos != null && this.Finiquitos.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesFiniquito = this.Finiquitos.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 659))).AsQueryable();
                if (bonificacionesFiniquito != null && bonificacionesFiniquito.Count() > 0)
                {
                    result = bonificacionesFiniquito.Select(c => c.Importe).Sum();
                }
            }
            if (this.Atrasos != null && this.Atrasos.Count() > 0)
            {
                IQueryable<BonificacionNomina> bonificacionesAtrasos = this.Atrasos.SelectMany(n => n.Bonificaciones.Where(c => (c.Codigo == 659))).AsQueryable();
                if (bonificacionesAtrasos != null && bonificacionesAtrasos.Count() > 0)
                {
                    result = bonificacionesAtrasos.Select(c => c.Importe).Sum();
                }
            }
            return result;
        } 
    }
}
