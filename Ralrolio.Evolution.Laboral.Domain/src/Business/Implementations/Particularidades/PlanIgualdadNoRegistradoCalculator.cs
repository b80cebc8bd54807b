/*
 * Supplies centre particularity code 36 to the inherited centre-only base calculator logic; no
 * worker code applies.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class PlanIgualdadNoRegistradoCalculator : ParticularidadCentroBaseCalculator
	{
		#region Members
		internal override int CodigoParticularidadCentro
		{
			get { return 36; }
		}
		#endregion
	}
}
