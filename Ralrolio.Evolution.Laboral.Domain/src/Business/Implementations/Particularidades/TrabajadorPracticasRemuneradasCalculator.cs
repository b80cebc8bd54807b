/*
 * Supplies worker particularity code "42" to the inherited worker-only base calculator logic, with
 * no centre code involved.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class TrabajadorPracticasRemuneradasCalculator : ParticularidadTrabajadorBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "42"; }
		}
		#endregion
	}
}
