/*
 * Supplies the common-illness company benefit amount and day count to the shared IT benefit base.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones.PeriodoIT
{
    internal class EnfermedadComunPrestacionEmpresaCalculator : PrestacionEmpresaBaseCalculator
    {
        internal EnfermedadComunPrestacionEmpresaCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        protected override decimal ImportePrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            // The amount is returned unclamped; only the guarantee calculators floor their amount
            // at zero.
            return calculoPrestaciones.ImportePrestacionEnfermedadComun;
        }

        protected override decimal CantidadDiasPrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            return calculoPrestaciones.CantidadDiasPrestacionEnfermedadComun;
        }
    }
}
