/*
 * Supplies the pregnancy-risk guarantee amount and its day count to the shared IT benefit base,
 * which creates the payroll line.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones.PeriodoIT
{
    internal class RiesgoDuranteElEmbarazoGarantiaCalculator : PrestacionEmpresaBaseCalculator
    {
        internal RiesgoDuranteElEmbarazoGarantiaCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        protected override decimal ImportePrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            var importeGarantiasRiesgoEmbarazo = calculoPrestaciones.ImporteGarantiasRiesgoEmbarazo;
            // Negative guarantee amounts are clamped to zero, so -20 gives 0 and 20 stays 20. The
            // day count is returned unchanged.
            return importeGarantiasRiesgoEmbarazo < 0 ? 0 : importeGarantiasRiesgoEmbarazo;
        }

        protected override decimal CantidadDiasPrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            return calculoPrestaciones.CantidadDiasGarantiaRiesgoEmbarazo;
        }
    }
}
