/*
 * Returns the common-illness benefit amount for a period by summing the accrued amount of payslip
 * salary concepts whose code matches the illness enum value written as text; if any arrears exist,
 * it replaces that total with the illness benefit summed over all their tranches.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Common-illness sick-leave compensation, taken from payslip salary concept 48 or from
    /// arrears.
    /// </summary>
    public class CompensacionItEnfermedadComunCalculator : ImporteDesglosadoCalculator
    {
        public CompensacionItEnfermedadComunCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
        {
        }
        /// <summary>
        /// The base is always 0; only the amount is computed.
        /// </summary>
        public override decimal CalcularBase()
        {
            return 0;
        }
        public override decimal CalcularImporte()
        {
            decimal returnValue = 0;

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                // Codes are compared as exact strings against the enum's integer text.
                var asistenciasSUA = this.Nominas.SelectMany(n => n.ConceptosSalariales.Where(c => c.Codigo.Equals(((int)ConceptosNominaEnum.IndemnizacionEnfermedadINSS).ToString())));

                if (asistenciasSUA != null && asistenciasSUA.Count() > 0)
                    returnValue = asistenciasSUA.Sum(c => c.Devengo);
            }
            // When arrears exist, their illness benefit sum overwrites the payslip total instead
            // of adding to it.
            if (Atrasos != null && Atrasos.Count() > 0)
                returnValue = Atrasos.SelectMany(n => n.Tramos).Sum(x => x.PrestacionINSSEnfermedad).Safe();

            // With no payslips and no arrears, the result stays 0.
            return returnValue;
        }
    }
}
