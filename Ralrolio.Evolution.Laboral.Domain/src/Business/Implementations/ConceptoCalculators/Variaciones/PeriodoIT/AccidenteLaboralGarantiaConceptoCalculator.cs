/*
 * Supplies the work-accident guarantee amount and its day count to the shared IT benefit base,
 * which builds the payroll line from them.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones.PeriodoIT
{
    internal class AccidenteLaboralGarantiaConceptoCalculator : PrestacionEmpresaBaseCalculator
    {
        internal AccidenteLaboralGarantiaConceptoCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        protected override decimal ImportePrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            var importeGarantiasAccidenteLaboral = calculoPrestaciones.ImporteGarantiasAccidenteLaboral;
            // A negative guarantee is clamped to zero, so -30 yields 0 and 30 stays 30. The day
            // count is not clamped.
            return importeGarantiasAccidenteLaboral < 0 ? 0 : importeGarantiasAccidenteLaboral;
        }

        protected override decimal CantidadDiasPrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            return calculoPrestaciones.CantidadDiasGarantiaAccidentelaboral;
        }
    }
}
