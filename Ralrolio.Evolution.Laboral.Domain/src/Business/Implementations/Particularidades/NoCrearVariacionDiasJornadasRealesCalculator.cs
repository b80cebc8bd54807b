/*
 * Supplies centre particularity code 44 to the inherited centre-only base calculator logic, with
 * no worker code involved.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class NoCrearVariacionDiasJornadasRealesCalculator : ParticularidadCentroBaseCalculator
	{
		#region Members
		internal override int CodigoParticularidadCentro
		{
			get { return 44; }
		}
		#endregion
	}
}
