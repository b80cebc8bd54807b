/*
 * Supplies worker particularity code "40", held as a string, and centre particularity code 33,
 * held as an int, to the inherited worker-and-centre base calculator logic.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class TrabajadorMensualCalculoDevengoDiasActivosMensoDiasEREAjustadoCalculator : ParticularidadTrabajadorYCentroBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "40"; }
		}

		internal override int CodigoParticularidadCentro
		{
			get { return 33; }
		}
		#endregion
	}
}
