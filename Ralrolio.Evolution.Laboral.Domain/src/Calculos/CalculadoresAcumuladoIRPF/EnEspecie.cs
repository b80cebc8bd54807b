/*
 * Totals the in-kind concepts that GetConceptosValoresEnEspecieNoTributanNoPlanPension selects
 * from three places: the payroll, its settlement receipt when HasFiniquito is set and the receipt
 * exists, and every extra-pay receipt. The total is then rounded.
 */
#region

using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
	public class EnEspecie : BaseCalculoAcumuladoIRPFValor
	{
		public EnEspecie()
		{
		}

		public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
		{
			decimal? importe = nomina.GetConceptosValoresEnEspecieNoTributanNoPlanPension().ToList().Sum(x => x.Devengo);

			if (nomina.HasFiniquito && nomina.ReciboFiniquito != null)
			{
				importe = importe +
				          nomina.ReciboFiniquito
					          .GetConceptosValoresEnEspecieNoTributanNoPlanPension().ToList().Sum(x => x.Devengo);
			}

			if (nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0)
			{
				foreach (ReciboPagaExtra reciboPagaExtra in nomina.RecibosPagaExtra)
				{
					importe = importe +
					          reciboPagaExtra
						          .GetConceptosValoresEnEspecieNoTributanNoPlanPension().ToList().Sum(x => x.Devengo);
				}
			}

			// Example: 40 from the payroll and 10 from one extra-pay receipt give 50, which is
			// rounded; when all sources sum to 0 the result is null.
			if (importe == null || importe == 0)
			{
				return null;
			}

			return importe.Value.Redondear();
		}
	}
}
