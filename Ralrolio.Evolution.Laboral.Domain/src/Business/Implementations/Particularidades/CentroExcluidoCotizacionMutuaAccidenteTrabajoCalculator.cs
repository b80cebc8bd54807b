/*
 * Supplies centre particularity code 18 to the inherited centre-only base calculator logic, with
 * no worker code involved.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class CentroExcluidoCotizacionMutuaAccidenteTrabajoCalculator : ParticularidadCentroBaseCalculator
	{
		#region Members
		internal override int CodigoParticularidadCentro
		{
			get { return 18; }
		}
		#endregion
	}
}
