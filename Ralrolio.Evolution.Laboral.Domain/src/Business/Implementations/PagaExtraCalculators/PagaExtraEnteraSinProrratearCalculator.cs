namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    using Entities.Empresas.Convenios;
    using Calculos;

    /// <summary>
    /// Cuando la forma de distribución de la paga extra es Prorratear y el centro de trabajo 
    /// tiene marcado el indicador 'Pagas extra enteras sin prorratear' el importe bruto NO se prorratea a nivel de trabajador. 
    /// Paga extra del trabajador: Importe fijo * Percepciones de la paga
    /// </summary>
    internal class PagaExtraEnteraSinProrratearCalculator : PagaExtraNoProrrateadaCalculator
    {
        internal PagaExtraEnteraSinProrratearCalculator(PagaExtra pagaExtra)
            : base(pagaExtra)
        {
        }

        /// <summary>
        /// Always false, so the full gross is never shared out as a worker-level prorated amount.
        /// Everything else is inherited from the non-prorated calculator.
        /// </summary>
        public override bool AplicaImporteProrrataImporteDistribuida(CalculoNominaBase calculoNomina)
        {
            return false;
        }
    }
}
