/*
 * Supplies centre particularity code 4 to the inherited centre-only base calculator logic; no
 * worker code applies.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class RefundirNominasCalculator : ParticularidadCentroBaseCalculator
	{
		#region Members
		internal override int CodigoParticularidadCentro
		{
			get { return 4; }
		}
		#endregion
	}
}
