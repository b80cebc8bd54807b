/*
 * Supplies worker particularity code "44" and centre particularity code 38 to the inherited
 * worker-and-centre base calculator logic, each in its own type.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class TrabajadorNoInformarPlataformasWebCalculator : ParticularidadTrabajadorYCentroBaseCalculator
	{
		#region Members
		internal override string CodigoParticularidadTrabajador
		{
			get { return "44"; }
		}

		internal override int CodigoParticularidadCentro
		{
			get { return 38; }
		}
		#endregion
	}
}
