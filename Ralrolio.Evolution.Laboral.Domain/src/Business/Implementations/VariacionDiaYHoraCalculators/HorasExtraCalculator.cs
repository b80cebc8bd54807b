/*
 * Holds one day-and-hour variation given at construction. When Ejecutar runs, it passes that
 * variation to the calculation's WithHorasExtra and does nothing more, keeping no other state.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.VariacionDiaYHoraCalculators
{
	internal class HorasExtraCalculator : IVariacionCalculator
	{
		private VariacionDiaYHora variacion;

		internal HorasExtraCalculator(VariacionDiaYHora variacion)
		{
			this.variacion = variacion;
		}

		public void Ejecutar(CalculoNominaBase calculoNomina)
		{
			calculoNomina.WithHorasExtra(variacion);
		}
	}
}
