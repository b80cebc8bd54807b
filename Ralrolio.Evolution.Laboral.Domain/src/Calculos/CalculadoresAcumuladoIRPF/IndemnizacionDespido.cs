/*
 * Sums the Devengo of the concepts coded 41 in the payroll. When HasFiniquito is set and the
 * settlement receipt exists, it adds that receipt's code 41 concepts too, then rounds.
 */
#region

using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    public class IndemnizacionDespido : BaseCalculoAcumuladoIRPFValor
    {
        public IndemnizacionDespido()
        {
        }

        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            decimal? imp = nomina.ConceptosSalariales
                .Where(c => int.Parse(c.Codigo) == 41)
                .Sum(c => c.Devengo);

            if (nomina.HasFiniquito && nomina.ReciboFiniquito != null)
            {
                imp = imp + nomina.ReciboFiniquito.ConceptosSalariales
                          .Where(c => int.Parse(c.Codigo) == 41)
                          .Sum(c => c.Devengo);
            }

            // Sum never yields null, so with no code 41 concept the result is a rounded 0.
            // Example: 1000 in the payroll plus 500 in the settlement gives 1500.
            if (imp == null)
            {
                return null;
            }

            return imp.Value.Redondear();
        }
    }
}
