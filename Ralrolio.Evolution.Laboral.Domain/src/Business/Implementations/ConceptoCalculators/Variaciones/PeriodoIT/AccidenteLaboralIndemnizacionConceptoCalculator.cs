/*
 * Supplies the work-accident indemnity amount and day count to the shared IT benefit base.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones.PeriodoIT
{
    internal class AccidenteLaboralIndemnizacionConceptoCalculator : PrestacionEmpresaBaseCalculator
    {
        internal AccidenteLaboralIndemnizacionConceptoCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        protected override decimal ImportePrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            // Unlike the guarantee calculators, the amount is passed through unclamped, so a
            // negative value reaches the payroll line unchanged.
            return calculoPrestaciones.ImporteIndemnizacionAccidenteLaboral;
        }

        protected override decimal CantidadDiasPrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            return calculoPrestaciones.CantidadDiasIndemnizacionAccidentelaboral;
        }
    }
}
