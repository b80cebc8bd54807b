/*
 * Supplies worker particularity code "43" to the inherited worker-only base calculator logic, with
 * no centre code involved.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class TrabajadorPracticasNoRemuneradasCalculator : ParticularidadTrabajadorBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "43"; }
		}
		#endregion
	}
}
