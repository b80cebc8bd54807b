/*
 * Supplies worker particularity code "15", held as a string, and centre particularity code 7, held
 * as an int, to the inherited worker-and-centre base logic.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class CalculoPagasExtraPorFechaAltaParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "15"; }
		}

		internal override int CodigoParticularidadCentro
		{
			get { return 7; }
		}
		#endregion
	}
}
