/*
 * Supplies centre particularity code 1 to the inherited centre-only base calculator logic, with no
 * worker code involved.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class CentroCalculoPor30DiasParticularidadCalculator : ParticularidadCentroBaseCalculator
	{
		#region Members
		internal override int CodigoParticularidadCentro
		{
			get { return 1; }
		}
		#endregion
	}
}
