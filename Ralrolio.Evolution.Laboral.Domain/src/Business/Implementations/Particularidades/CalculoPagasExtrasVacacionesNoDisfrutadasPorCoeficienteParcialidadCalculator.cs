/*
 * Supplies worker particularity code "41", held as a string, and centre particularity code 34,
 * held as an int, to the inherited worker-and-centre base calculator logic.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class CalculoPagasExtrasVacacionesNoDisfrutadasPorCoeficienteParcialidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "41"; }
		}

		internal override int CodigoParticularidadCentro
		{
			get { return 34; }
		}
		#endregion
	}
}
