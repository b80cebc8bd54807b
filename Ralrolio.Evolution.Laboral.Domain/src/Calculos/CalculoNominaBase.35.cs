using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
	public abstract partial class CalculoNominaBase : ICalculoNomina
	{
	}
}
