namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador
{
    using Factories.Trabajadores;
    using Calculos;
    using Entities.Trabajadores.PagasExtra;
    using Business.Interfaces;

    /// <summary>
    /// El importe diario proporcional ('Bruto diario', 'Importe bruto hora proporcional' y 
    /// 'Importe líquido hora proporcional' ) ya viene prorrateado a nivel de trabajador. 
    /// Esto no es válido para el cálculo del propio prorrateo y llevaría a incluir su importe dos veces: por el cálculo de paga extra y luego otra vez por el cálculo de prorrateo
    /// </summary>
    internal class ImporteBrutoProporcionalNiProrratearNiAbonarCalculator : IImportePagaExtraTrabajadorCalculator
    {
        private PagaExtraTrabajador pagaExtra;
        internal ImporteBrutoProporcionalNiProrratearNiAbonarCalculator(PagaExtraTrabajador pagaExtra)
        {
            this.pagaExtra = pagaExtra;
        }

        /// <summary>
        /// Both figures are zero, so daily amounts already prorated per worker are not counted a
        /// second time by the proration run.
        /// </summary>
        public ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina)
        {
            return TrabajadorFactory.CreaImportePagaExtraTrabajadorProporcional(decimal.Zero, decimal.Zero);
        }
    }
}
