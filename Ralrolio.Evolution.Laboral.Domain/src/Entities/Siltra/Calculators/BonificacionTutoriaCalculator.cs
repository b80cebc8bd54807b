using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Tutoring bonus, taken from payslips, then settlements, then arrears.
    /// </summary>
    public class BonificacionTutoriaCalculator : ImporteDesglosadoCalculator
    {
        public BonificacionTutoriaCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {
        }
        public override decimal CalcularBase()
        {
            return 0;
        }
        public override decimal CalcularImporte()
        {
            decimal returnValue = 0;
            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                var lstBonificaciones = this.Nominas.SelectMany(n => n.Bonificaciones.Where(c => c.Tipo == TipoBonificacionEnum.Tutoria));

                if (lstBonificaciones != null && lstBonificaciones.Count() > 0)
                    returnValue = lstBonificaciones.Sum(c => c.Importe);
            }

            // Each later source adds to the running total, so a settlement total is summed with
            // the payslip total. With payslips 100 and settlements 40, the result is 140.
            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                var lstBonificaciones = Finiquitos.SelectMany(n => n.Bonificaciones.Where(c => c.Tipo == TipoBonificacionEnum.Tutoria));

                if (lstBonificaciones != null && lstBonificaciones.Count() > 0)
                    returnValue += lstBonificaciones.Sum(c => c.Importe);
            }

            // Arrears run last and are added to both earlier sources whenever they hold any
            // tutoring bonus.
            if (Atrasos != null && Atrasos.Count() > 0)
            {
                var lstBonificaciones = Atrasos.SelectMany(n => n.Bonificaciones.Where(c => c.Tipo == TipoBonificacionEnum.Tutoria));

                if (lstBonificaciones != null && lstBonificaciones.Count() > 0)
                    returnValue += lstBonificaciones.Sum(c => c.Importe);
            }

            return returnValue;
        }
    }
}
