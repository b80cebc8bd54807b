/*
 * Reports the Siltra amount for the prácticas formativas reduction, which has no base of its own.
 * Only regular nóminas are read, so atrasos and finiquitos never change the result.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class ReduccionPracticasFormativasCalculator : ImporteDesglosadoCalculator
    {
        public ReduccionPracticasFormativasCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos) :
            base(repositoryFactory, nominas, atrasos, finiquitos)
        {
        }

        public override decimal CalcularBase()
        {
            return decimal.Zero;
        }

        /// <summary>
        /// Sums Importe over all bonificaciones coded 640 in every nómina. With no nóminas, or no
        /// bonificación with that code, the result stays 0.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal importe = 0;

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                var bonificaciones = Nominas.SelectMany(n => n.Bonificaciones.Where(c => c.Codigo == 640));

                if (bonificaciones != null && bonificaciones.Count() > 0)
                {
                    importe = bonificaciones.Sum(c => c.Importe);
                }
            }
            return importe;
        }
    }
}
