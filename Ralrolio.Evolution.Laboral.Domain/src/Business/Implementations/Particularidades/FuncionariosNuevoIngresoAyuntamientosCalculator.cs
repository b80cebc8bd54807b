/*
 * Supplies worker particularity code "27" to the inherited worker-only base calculator logic, with
 * no centre code involved here.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class FuncionariosNuevoIngresoAyuntamientosCalculator : ParticularidadTrabajadorBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "27"; }
		}
		#endregion
	}
}
