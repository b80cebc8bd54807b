/*
 * Derives the Siltra figures for the pension-plan contribution reduction from regular nóminas
 * only. Atrasos and finiquitos passed to the constructor play no part, so both methods return 0
 * when there are no nóminas.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class ReduccionAportacionPlanPensionesCalculator : ImporteDesglosadoCalculator
    {
        public ReduccionAportacionPlanPensionesCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos) :
            base(repositoryFactory, nominas, atrasos, finiquitos)
        {
        }

        /// <summary>
        /// Sums BCC minus BCCSinPPE, both after Safe(), over every tramo of every nómina whose
        /// BCCSinPPE is positive. For example, BCC 2000 and BCCSinPPE 1800 add 200, while tramos
        /// with BCCSinPPE at or below 0 are skipped.
        /// </summary>
        public override decimal CalcularBase()
        {
            decimal bruto = 0;

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                var tramos = this.Nominas.SelectMany(x => x.Tramos);

                bruto = tramos.Where(x => x.BCCSinPPE > 0)
                              .ToList()
                              .Sum(x => x.BCC.Safe() - x.BCCSinPPE.Safe());
            }
            return bruto;
        }

        /// <summary>
        /// Adds the Importe of every bonificación coded 641 across all nóminas, giving 0 when none
        /// carry that code.
        /// </summary>
        public override decimal CalcularImporte()
        {
            decimal importe = 0;

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                var bonificaciones = Nominas.SelectMany(n => n.Bonificaciones.Where(c => c.Codigo == 641));

                if (bonificaciones != null && bonificaciones.Count() > 0)
                {
                    importe = bonificaciones.Sum(c => c.Importe);
                }
            }
            return importe;
        }
    }
}
