/*
 * Supplies the maternity/paternity guarantee amount and its day count to the shared IT benefit
 * base, which turns them into a salary payroll line.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones.PeriodoIT
{
    internal class MaternidadPaternidadGarantiaConceptoCalculator : PrestacionEmpresaBaseCalculator
    {
        internal MaternidadPaternidadGarantiaConceptoCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        protected override decimal ImportePrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            var importeGarantiasMaternidadPaternidad = calculoPrestaciones.ImporteGarantiasMaternidadPaternidad;
            // A negative guarantee is floored at zero, so -40 becomes 0 and 40 stays 40. The day
            // count below is not floored.
            return importeGarantiasMaternidadPaternidad < 0 ? 0 : importeGarantiasMaternidadPaternidad;
        }

        protected override decimal CantidadDiasPrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            return calculoPrestaciones.CantidadDiasGarantiaMaternidadPaternidad;
        }
    }
}
