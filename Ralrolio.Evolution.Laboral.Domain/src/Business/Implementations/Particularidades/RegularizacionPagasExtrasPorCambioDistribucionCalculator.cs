/*
 * Supplies worker particularity code "17", held as a string, and centre particularity code 30,
 * held as an int, to the inherited worker-and-centre base logic.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class RegularizacionPagasExtrasPorCambioDistribucionCalculator : ParticularidadTrabajadorYCentroBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "17"; }
		}

		internal override int CodigoParticularidadCentro
		{
			get { return 30; }
		}
		#endregion
	}
}
