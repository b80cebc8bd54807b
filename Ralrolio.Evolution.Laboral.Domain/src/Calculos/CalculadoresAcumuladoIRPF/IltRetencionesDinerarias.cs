/*
 * Applies the IRPF percentage to the summed Devengo of the payroll concepts coded 46, 47 or 48. It
 * returns null when none match or the rounded result is 0.
 */
#region

using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
	public class ILTRetencionesDinerarias : BaseCalculoAcumuladoIRPFValor
	{
		public ILTRetencionesDinerarias()
		{
		}

		public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF)
		{
			decimal? importe = new decimal?();

			// Example: 200 at 15 percent gives 200 × 15 / 100 = 30. porcentajeIRPF must be
			// supplied whenever such a concept exists, since .Value on null throws
			// InvalidOperationException.
			importe = nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 46 ||
															int.Parse(c.Codigo) == 47 ||
															int.Parse(c.Codigo) == 48).Count() > 0
						  ? (nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 46 ||
																   int.Parse(c.Codigo) == 47 ||
																   int.Parse(c.Codigo) == 48).Sum(x => x.Devengo) *
							 porcentajeIRPF.Value / 100).Redondear()
						  : 0;

			if (importe == null || importe == 0)
			{
				return null;
			}

			return importe.Value.Redondear();
		}
	}
}
