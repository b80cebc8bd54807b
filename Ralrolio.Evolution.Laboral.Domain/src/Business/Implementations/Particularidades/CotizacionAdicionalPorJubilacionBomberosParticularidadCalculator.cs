/*
 * Supplies worker particularity code "06" to the inherited worker-only base logic; as a string
 * literal it keeps its leading zero.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class CotizacionAdicionalPorJubilacionBomberosParticularidadCalculator : ParticularidadTrabajadorBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "06"; }
		}
		#endregion
	}
}
