/*
 * Supplies worker particularity code "38", held as a string, and centre particularity code 27,
 * held as an int, to the inherited worker-and-centre base logic.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class CalculoImporteMensualPorDistribucionJornadaCalculator : ParticularidadTrabajadorYCentroBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "38"; }
		}

		internal override int CodigoParticularidadCentro
		{
			get { return 27; }
		}
		#endregion
	}
}
