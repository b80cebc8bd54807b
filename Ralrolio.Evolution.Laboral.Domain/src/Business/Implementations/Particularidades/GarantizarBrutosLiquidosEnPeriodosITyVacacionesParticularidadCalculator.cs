/*
 * Supplies worker particularity code "11", held as a string, and centre particularity code 9, held
 * as an int, to the inherited worker-and-centre base calculator logic.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class GarantizarBrutosLiquidosEnPeriodosITyVacacionesParticularidadCalculator : ParticularidadTrabajadorYCentroBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "11"; }
		}

		internal override int CodigoParticularidadCentro
		{
			get { return 9; }
		}
		#endregion
	}
}
