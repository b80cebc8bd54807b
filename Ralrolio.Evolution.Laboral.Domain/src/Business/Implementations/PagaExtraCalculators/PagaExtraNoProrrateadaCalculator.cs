namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    using Entities.Empresas.Convenios;
    using Entities.Trabajadores.ConceptosSalariales;
    using Calculos;
    using System;

    /// <summary>
    ///     A partir del 29/07/2019 por Ordenanza, la empresa debe incluir
    ///     el importe íntegro de las pagas extraordinarias dentro de la base reguladora para contigencias. Hasta ahora se abonaba el
    ///     importe de forma prorrateada.
    ///     Primero abrimos en los cálculos de prorrateo (cuando a la paga hay que aplicarle prorrateo) y también hacemos
    ///     extensivo a los que no les aplica prorrateo, esto genera otras consecuencias (los trabajadores con ausencias
    ///     de la paga) que se atienden en un uso caso aparte (que hay que tener en cuenta en desarrollo).
    ///     Las pagas extra ya no se prorratean a nivel nómina, se prorratean a nivel de cálculo de prorrateo (pagos complementarios).
    /// </summary>
    internal class PagaExtraNoProrrateadaCalculator : PagaExtraBaseCalculator
    {
        internal PagaExtraNoProrrateadaCalculator(PagaExtra pagaExtra)
            : base(pagaExtra)
        {
        }

        /// <summary>
        /// The shared-out prorated amount applies whenever the base calculator applies to this
        /// payroll.
        /// </summary>
        public override bool AplicaImporteProrrataImporteDistribuida(CalculoNominaBase calculoNomina)
        {
            return base.Aplica(calculoNomina);
        }

        /// <summary>
        /// There is no proration here, so the prorated value is the full payment total.
        /// </summary>
        protected override decimal CalcularProrrata(ConceptoSalarialTrabajador concepto, CalculoNominaBase calculoNomina)
        {
            return this.CalcularImporteTotalPaga(concepto, calculoNomina, false, false, false);
        }

        /// <summary>
        /// Identity: the amount is returned unchanged.
        /// </summary>
        protected override decimal ProrratearImporte(decimal importe, CalculoNominaBase calculoNomina)
        {
            return importe;
        }

        protected override decimal CalcularProrrataAAbonar(ConceptoSalarialTrabajador concepto, CalculoNominaBase calculoNomina)
        {
            return this.CalcularImporteTotalPaga(concepto, calculoNomina, false, false, false);
        }

        /// <summary>
        /// Identity for the amount to pay, the same as ProrratearImporte.
        /// </summary>
        protected override decimal ProrratearImporteAAbonar(decimal importe, CalculoNominaBase calculoNomina)
        {
            return importe;
        }

        /// <summary>
        /// Zero means this calculator has no fixed number of proration days.
        /// </summary>
        public override decimal FactorProrrateo()
        {
            return 0;
        }

        /// <summary>
        /// Real days between the period start and end, following the proration and garnishment
        /// flags, instead of a fixed factor.
        /// </summary>
        public override decimal DiasDelPeriodoDeLaPaga(CalculoNominaBase calculo, bool esCalculoProrrateo = false, bool esEmbargo = false)
        {
            DateTime inicioDeLaPaga = PagaExtra.FechaInicioDeLaPaga(calculo, esCalculoProrrateo);
            DateTime finDeLaPaga = PagaExtra.FechaFinDeLaPaga(calculo, esCalculoProrrateo);
            return calculo.DiasDelPeriodoDeLaPaga(inicioDeLaPaga, finDeLaPaga, esEmbargo); 
        }
    }
}
