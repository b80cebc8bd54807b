/*
 * Supplies worker particularity code "25" to the inherited worker-only base calculator logic, with
 * no centre code involved.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class FuncionariosIntegradosAyuntamientosCalculator : ParticularidadTrabajadorBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "25"; }
		}
		#endregion
	}
}
