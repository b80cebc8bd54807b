using CollectionExtensions = Ralrolio.Core.Infraestructure.Utils.CollectionExtensions;
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
    //Particularidad 12 Centro Excluido de la Generación de Asiento Contable
    internal class CentroExcluidoGeneracionAsientoContableParticularidadCalculator : ParticularidadCentroBaseCalculator
    {
        /// <summary>
        /// Workplace code 12 is a different condition from worker code "12"; the two code spaces
        /// are separate.
        /// </summary>
        internal override int CodigoParticularidadCentro => 12;
    }
}
