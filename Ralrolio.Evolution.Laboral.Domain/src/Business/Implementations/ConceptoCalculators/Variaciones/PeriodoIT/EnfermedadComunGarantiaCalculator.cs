/*
 * Supplies the common-illness guarantee amount and its day count to the shared IT benefit base,
 * which turns them into a salary line.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones.PeriodoIT
{
    internal class EnfermedadComunGarantiaCalculator : PrestacionEmpresaBaseCalculator
    {
        internal EnfermedadComunGarantiaCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        protected override decimal ImportePrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            var importeGarantiaEnfermedadComun = calculoPrestaciones.ImporteGarantiaEnfermedadComun;
            // Negative guarantees become zero: -15 gives 0, while 15 is kept. The day count is
            // returned as it is.
            return importeGarantiaEnfermedadComun < 0 ? 0 : importeGarantiaEnfermedadComun;
        }

        protected override decimal CantidadDiasPrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            return calculoPrestaciones.CantidadDiasGarantiaEnfermedadComun;
        }
    }
}
