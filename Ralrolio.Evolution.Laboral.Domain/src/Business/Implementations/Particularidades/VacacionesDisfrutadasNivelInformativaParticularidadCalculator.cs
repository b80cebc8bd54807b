/*
 * Supplies centre particularity code 6 to the inherited centre-only base calculator logic, with no
 * worker code involved here.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class VacacionesDisfrutadasNivelInformativaParticularidadCalculator : ParticularidadCentroBaseCalculator
	{
		#region Members
		internal override int CodigoParticularidadCentro
		{
			get { return 6; }
		}
		#endregion
	}
}
