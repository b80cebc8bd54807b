/*
 * Supplies worker particularity code "39" and centre particularity code 28 to the inherited
 * worker-and-centre base calculator logic.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class AbonarProporcionDiasDescansoSemanalCalculator : ParticularidadTrabajadorYCentroBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "39"; }
		}

		internal override int CodigoParticularidadCentro
		{
			get { return 28; }
		}
		#endregion
	}
}
