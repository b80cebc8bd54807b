/*
 * Supplies worker particularity code "20" to the inherited worker-only base calculator logic, with
 * no centre code involved.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class AjusteImporteNetoCalculator : ParticularidadTrabajadorBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "20"; }
		}
		#endregion
	}
}
