/*
 * Supplies the pregnancy-risk choices that the shared IT base calculator asks for: it reads the
 * rate table from the variation using only the CC back-pay base, finds the worker's guarantee of
 * the pregnancy-risk type, and counts extra-pay days from the contributed sick days.
 */
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    class ImporteRiesgoDuranteElEmbarazoCalculator : ImportePeriodoITBaseCalculator, IImporteVariacionITCalculator
    {
        private VariacionPeriodoIT variacion;

        internal ImporteRiesgoDuranteElEmbarazoCalculator(VariacionPeriodoIT variacion)
            : base(variacion)
        {
            this.variacion = variacion;
        }

        protected override TablaPorcentajesIT ObtenerTabla(CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null, decimal? baseRegDiariaAtrasoCP = null)
        {
            // Only the CC back-pay base is passed on; the CP argument is ignored here.
            return variacion.ObtenerTabla(calculo, baseRegDiariaAtrasoCC);
        }

        protected override GarantiaIT ObtenerGarantiaIT(CalculoNominaBase calculo)
        {
            // Returns null when the worker's record has no pregnancy-risk guarantee.
            return calculo.Ficha.GarantiasIt.Where(x => x.TipoGarantiaSituacion == TipoSituacionIt.RiesgoEmbarazo).FirstOrDefault();
        }

        protected override decimal CalcularDiasPagaExtraSegunPorcentaje(CalculoNominaBase calculo)
        {
            // All contributed sick days count in full, with no percentage reduction.
            return variacion.NumDiasBajaCotizados(calculo);
        }

    }
}
