/*
 * Supplies worker particularity code "26" to the inherited worker-only base calculator logic, with
 * no centre code involved.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class InterinosIntegradosAyuntamientosCalculator : ParticularidadTrabajadorBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "26"; }
		}
		#endregion
	}
}
