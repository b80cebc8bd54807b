/*
 * Supplies centre particularity code 3 to the inherited centre-only base calculator logic, with no
 * worker code involved.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class ImprimirFechaAltaParticularidadCalculator : ParticularidadCentroBaseCalculator
	{
		#region Members
		internal override int CodigoParticularidadCentro
		{
			get { return 3; }
		}
		#endregion
	}
}
