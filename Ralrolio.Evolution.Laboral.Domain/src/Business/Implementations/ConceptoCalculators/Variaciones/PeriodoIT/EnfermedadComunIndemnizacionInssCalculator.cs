/*
 * Supplies the common-illness INSS indemnity amount and day count to the shared IT benefit base.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones.PeriodoIT
{
    internal class EnfermedadComunIndemnizacionInssCalculator : PrestacionEmpresaBaseCalculator
    {
        internal EnfermedadComunIndemnizacionInssCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        protected override decimal ImportePrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            // The amount is not clamped, unlike in the guarantee calculators, so negative values
            // pass through.
            return calculoPrestaciones.ImporteIndemnizacionEnfermedadINSS;
        }

        protected override decimal CantidadDiasPrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            return calculoPrestaciones.CantidadDiasIndemnizacionEnfermedadINSS;
        }
    }
}
