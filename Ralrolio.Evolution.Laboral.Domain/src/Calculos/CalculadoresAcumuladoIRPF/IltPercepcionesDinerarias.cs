/*
 * Sums the Devengo of the payroll concepts coded 46, 47 or 48. It returns null when none match or
 * they total 0, and the rounded sum otherwise.
 */
#region

using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
	public class ILTPercepcionesDinerarias : BaseCalculoAcumuladoIRPFValor
	{
		public ILTPercepcionesDinerarias()
		{
		}

		public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
		{
			decimal? importe = new decimal?();

			// The filter runs twice, once to test for any match and once to sum. Example: 100
			// under code 47 and 20.50 under 48 give 120.50.
			importe = nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 46 ||
														int.Parse(c.Codigo) == 47 ||
														int.Parse(c.Codigo) == 48).Count() > 0
						  ? nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 46 ||
																  int.Parse(c.Codigo) == 47 ||
																  int.Parse(c.Codigo) == 48).Sum(x => x.Devengo)
						  : 0;

			if (importe == null || importe == 0)
			{
				return null;
			}

			return importe.Value.Redondear();
		}
	}
}
