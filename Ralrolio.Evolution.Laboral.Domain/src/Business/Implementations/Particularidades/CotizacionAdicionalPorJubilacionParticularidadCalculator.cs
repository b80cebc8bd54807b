/*
 * Supplies worker particularity code "08" to the inherited worker-only base logic; as a string
 * literal it keeps its leading zero.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class CotizacionAdicionalPorJubilacionParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "08"; }
		}
		#endregion
	}
}
