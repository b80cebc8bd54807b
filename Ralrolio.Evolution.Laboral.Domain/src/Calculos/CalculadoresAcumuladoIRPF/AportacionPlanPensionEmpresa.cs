/*
 * Totals the Devengo of the company pension-plan concepts of a payroll and of each of its
 * extra-pay receipts, and returns the raw sum.
 */
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
	public class AportacionPlanPensionEmpresa : BaseCalculoAcumuladoIRPFValor
	{
		public AportacionPlanPensionEmpresa()
		{
		}

		public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
		{
			decimal importe = 0;

			// Enumerable.Sum yields 0 when nothing matches, so the result is 0 rather than null,
			// and it is never rounded.
			importe = nomina.GetConceptosPlanPensionEmpresa().Sum(c => c.Devengo);

			if (nomina.RecibosPagaExtra != null)
			{
				foreach (ReciboPagaExtra reciboPagaExtra in nomina.RecibosPagaExtra)
				{
					importe += reciboPagaExtra.GetConceptosPlanPensionEmpresa().Sum(c => c.Devengo);
				}
			}

			return importe;
		}
	}
}
